using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.ViewFeature.Destroy
{
    [GameAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class DestroyAnimationLockedComponent : IComponent
    {
        public override string ToString()
        {
            return "DestroyAnimationLocked";
        }
    }
}
