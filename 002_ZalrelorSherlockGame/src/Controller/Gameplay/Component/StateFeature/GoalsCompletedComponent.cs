using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature
{
    [StateAttribute]
    [UniqueAttribute]
    [EventAttribute(EventTarget.Any)]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class GoalsCompletedComponent : IComponent
    {
        public override string ToString()
        {
            return "GoalsCompleted";
        }
    }
}
