/*
 * Data-less Game-context flag component whose ToString is SwapCanceled.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap
{
    [Game]
    public class SwapCanceledComponent : IComponent
    {
        public override string ToString() => "SwapCanceled";
    }
}
