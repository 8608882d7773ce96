/*
 * Game-context flag component without fields; only its presence matters.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap
{
    [Game]
    public class SwapComboMarkerComponent : IComponent
    {
        public override string ToString() => "SwapComboMarker";
    }
}
