using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Animation
{
    /// <summary>
    /// The system that AnimationEarlyUnlockSystem implements, as the factories return it.
    /// </summary>
    public interface IAnimationEarlyUnlockSystem : IReactiveSystem
    {
    }
}
