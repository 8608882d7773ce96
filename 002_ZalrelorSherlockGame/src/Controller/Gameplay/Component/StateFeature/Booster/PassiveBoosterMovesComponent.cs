/*
 * Unique State-context component that derives from IPassiveBoosterComponent and holds one int
 * moves count. ToString prints it as PassiveBoosterMoves{movesCount=N}.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster
{
    [State, Unique]
    public class PassiveBoosterMovesComponent : IPassiveBoosterComponent
    {
        public int movesCount;

        public override string ToString() =>
            $"PassiveBoosterMoves{{movesCount=" + this.movesCount + "}";
    }
}
