/*
 * Game-context component that stores one CoverPositionIndex. ToString prints that index inside
 * braces.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Layer
{
    [Game]
    public class CoverLayerComponent : IComponent
    {
        public CoverPositionIndex index;

        public override string ToString() => $"CoverLayer{{" + this.index + "}";
    }
}
