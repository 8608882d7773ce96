using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView
{
    [ViewAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class GameElementViewStateComponent : IComponent
    {
        public string state;
        
        public override string ToString()
        {
            return $"GameElementViewState{{{this.state.GetStringRepresentation(false)}}}";
        }
    }
}
