/*
 * Data-less Game-context flag component that marks an entity only by being present.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Field
{
    [Game]
    public class SpaceComponent : IComponent
    {
        public override string ToString() => "Space";
    }
}
