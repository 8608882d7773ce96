/*
 * Unique Game-context component that holds one int counter. ToString renders it as
 * TurnCounter{turnCount=N} for logs.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.GameState
{
    [Game, Unique]
    public class TurnCounterComponent : IComponent
    {
        public int turnCount;

        public override string ToString() =>
            $"TurnCounter{{turnCount=" + this.turnCount + "}";
    }
}
