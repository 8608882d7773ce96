using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Hint
{
    [StateAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class HintDisplayLockedComponent : IComponent
    {
        public override string ToString()
        {
            return "HintDisplayLocked";
        }
    }
}
