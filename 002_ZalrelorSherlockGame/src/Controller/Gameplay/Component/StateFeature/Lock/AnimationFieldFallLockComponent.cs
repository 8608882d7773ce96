using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Common;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock
{
    [StateAttribute]
    [Unique]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class AnimationFieldFallLockComponent : IComponent, IFieldFallLock
    {
        public override string ToString()
        {
            return "AnimationFieldFallLock";
        }
    }
}
