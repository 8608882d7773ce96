/*
 * Game-context flag with no fields that marks entities by its presence.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap
{
    [Game]
    public class SwappableComponent : IComponent
    {
        public override string ToString() => "Swappable";
    }
}
