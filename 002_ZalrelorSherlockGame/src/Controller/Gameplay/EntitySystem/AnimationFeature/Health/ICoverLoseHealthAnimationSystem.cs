using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Health
{
    /// <summary>
    /// The system that CoverLoseHealthAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface ICoverLoseHealthAnimationSystem : IReactiveSystem
    {
    }
}
