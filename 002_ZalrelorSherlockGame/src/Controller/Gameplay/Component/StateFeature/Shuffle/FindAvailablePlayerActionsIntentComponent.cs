using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Shuffle
{
    [StateAttribute]
    [UniqueAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class FindAvailablePlayerActionsIntentComponent : IComponent
    {
        public override string ToString()
        {
            return "FindAvailablePlayerActionsIntent";
        }
    }
}
