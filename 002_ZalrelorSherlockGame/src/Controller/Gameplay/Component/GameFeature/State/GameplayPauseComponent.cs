/*
 * Unique data-less flag in the State context, which Entitas generates as a single switch.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State
{
    [State, Unique]
    public class GameplayPauseComponent : IComponent
    {
        public override string ToString() =>
            $"GameplayPause";
    }
}
