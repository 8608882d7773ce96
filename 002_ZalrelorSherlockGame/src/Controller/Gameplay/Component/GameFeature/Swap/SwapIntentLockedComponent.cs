/*
 * Plain IComponent flag in the Game context that carries no data.
 */
using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap
{
    [Game]
    public class SwapIntentLockedComponent : IComponent
    {
        public override string ToString() =>
            $"SwapIntentLocked";
    }
}
