/*
 * Unique State-context component that keeps the current and previous GameState together. ToString
 * prints both values.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game
{
    [State, Unique]
    public class GameStateComponent : IComponent
    {
        public GameState current;
        public GameState previous;

        public override string ToString() =>
            $"GameState{{current={this.current}, previous={this.previous}}}";
    }
}
