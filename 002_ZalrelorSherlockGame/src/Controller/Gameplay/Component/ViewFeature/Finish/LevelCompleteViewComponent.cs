using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Finish
{
    [ViewAttribute]
    [UniqueAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class LevelCompleteViewComponent : IComponent
    {
        public IShowLevelCompleteWindowTask value;
        
        public override string ToString()
        {
            return $"LevelCompleteView{{{this.value?.ToString() ?? "null"}}}";
        }
    }
}
