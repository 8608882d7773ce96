using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElement
{
    [ViewAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class GameElementComponent : IComponent
    {
        public int gameElementId;
        
        public override string ToString()
        {
            return $"GameElement{{{this.gameElementId}}}";
        }
    }
}
