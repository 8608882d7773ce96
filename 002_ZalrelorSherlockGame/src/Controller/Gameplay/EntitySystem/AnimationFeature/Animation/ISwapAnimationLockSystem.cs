using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Animation
{
    /// <summary>
    /// The system that SwapAnimationLockSystem implements, as the factories return it.
    /// </summary>
    public interface ISwapAnimationLockSystem : IInitializeSystem, ITearDownSystem
    {
    }
}
