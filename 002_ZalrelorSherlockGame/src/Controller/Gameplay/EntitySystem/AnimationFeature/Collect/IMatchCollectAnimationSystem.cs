using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect
{
    /// <summary>
    /// The system that MatchCollectAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface IMatchCollectAnimationSystem : IReactiveSystem
    {
    }
}
