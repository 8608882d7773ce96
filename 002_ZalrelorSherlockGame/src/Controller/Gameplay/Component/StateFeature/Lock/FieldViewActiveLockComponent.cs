using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock
{
    [StateAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class FieldViewActiveLockComponent : IComponent
    {
        public override string ToString()
        {
            return "FieldViewActiveLock";
        }
    }
}
