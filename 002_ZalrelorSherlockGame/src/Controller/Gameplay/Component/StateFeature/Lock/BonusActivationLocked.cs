using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Lock
{
    [StateAttribute]
    [UniqueAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class BonusActivationLocked : IComponent
    {
        public override string ToString()
        {
            return "BonusActivationLocked";
        }
    }
}
