using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Collect
{
    [GameAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class CollectAnimationIntentComponent : IComponent
    {
        public override string ToString()
        {
            return "CollectAnimationIntent";
        }
    }
}
