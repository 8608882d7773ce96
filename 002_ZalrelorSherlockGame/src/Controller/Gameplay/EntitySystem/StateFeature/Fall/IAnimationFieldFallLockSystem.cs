using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Fall
{
    /// <summary>
    /// The system that AnimationFieldFallLockSystem implements, as the factories return it.
    /// </summary>
    public interface IAnimationFieldFallLockSystem : ICleanupSystem
    {
    }
}
