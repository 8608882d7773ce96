/*
 * Unique data-less flag in the Game context, which Entitas generates as a single context-wide
 * marker.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.GameState
{
    [Game, Unique]
    public class FieldIdleComponent : IComponent
    {
        public override string ToString() => $"FieldIdle";
    }
}
