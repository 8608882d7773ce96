using System.Diagnostics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves
{
    [StateAttribute]
    #if DETAILED_STACK_TRACE
    [DebuggerStepThrough]
    #endif
    public class AddMovesComponent : IComponent
    {
        public int count;
        public AddMovesSource source;

        public override string ToString()
        {
            return $"AddMoves{{count={this.count}, source={this.source}}}";
        }
    }
}
