using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Fall
{
    [GameAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class FallAnimationLockedComponent : IComponent
    {
        public override string ToString()
        {
            return "FallAnimationLocked";
        }
    }
}
