/*
 * Unique Game-context flag, which Entitas exposes as one context-wide marker rather than a
 * per-entity value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Selection
{
    [Game, Unique]
    public class SelectedComponent : IComponent
    {
        public override string ToString() => "Selected";
    }
}
