using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Health
{
    [GameAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class LoseHealthAnimationIntentComponent : IComponent
    {
        public int healthLeft;
        
        public override string ToString()
        {
            return $"LoseHealthAnimationIntent{{{this.healthLeft}}}";
        }
    }
}
