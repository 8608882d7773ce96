/*
 * Game-context flag component with no fields; it marks an entity by its presence alone.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Fall
{
    [Game]
    public class FallableComponent : IComponent
    {
        public override string ToString() => "Fallable";
    }
}
