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
    public class MovesStateComponent : IComponent
    {
        public int count;
        public int addedCount;
        public int activatedCount;
        public int outOfMovesCount;

        public override string ToString()
        {
            return
                $"MovesState{{count={this.count}, addedCount={this.addedCount}, activatedCount={this.activatedCount}, outOfMovesCount={this.outOfMovesCount}}}";
        }
    }
}
