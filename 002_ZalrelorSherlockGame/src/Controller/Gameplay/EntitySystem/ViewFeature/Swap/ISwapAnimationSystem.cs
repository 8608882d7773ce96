using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Swap
{
    /// <summary>
    /// The system that SwapAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface ISwapAnimationSystem : IReactiveSystem
    {
    }
}
