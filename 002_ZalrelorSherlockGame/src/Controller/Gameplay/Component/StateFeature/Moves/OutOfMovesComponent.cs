using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves
{
    [StateAttribute]
    [UniqueAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class OutOfMovesComponent : IComponent
    {
        public OutOfMovesState state;

        public override string ToString()
        {
            return "OutOfMoves";
        }
    }
}
