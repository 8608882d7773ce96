using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Health
{
    /// <summary>
    /// The system that DefaultLoseHealthAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface IDefaultLoseHealthAnimationSystem : IReactiveSystem
    {
    }
}
