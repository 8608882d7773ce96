using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves
{
    [StateAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class OutOfMovesLockedComponent : IComponent
    {
        public override string ToString()
        {
            return "OutOfMovesLocked";
        }
    }
}
