using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect
{
    /// <summary>
    /// The system that DefaultCollectAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface IDefaultCollectAnimationSystem : IReactiveSystem
    {
    }
}
