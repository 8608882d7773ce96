/*
 * Data-less flag marked Unique, so Entitas code generation treats it as one context-wide marker in
 * the Game context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall
{
    [Game, Unique]
    public class FallLockedComponent : IComponent
    {
        public override string ToString() => "FallLocked";
    }
}
