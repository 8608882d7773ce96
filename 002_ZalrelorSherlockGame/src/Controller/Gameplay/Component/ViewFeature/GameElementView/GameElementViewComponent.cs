using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Game.Component.Gameplay.Elements;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.GameElementView
{
    [ViewAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class GameElementViewComponent : IComponent
    {
        public IGameElementView view;
        
        public override string ToString()
        {
            return $"GameElementView{{{this.view?.ToString() ?? "null"}}}";
        }
    }
    
}
