/*
 * Data-less Game-context flag component, printed as SwapSucceed.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap
{
    [Game]
    public class SwapSucceedComponent : IComponent
    {
        public override string ToString() => "SwapSucceed";
    }
}
