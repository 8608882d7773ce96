using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Hit
{
    /// <summary>
    /// The system that HitAppliedCleanupSystem implements, as the factories return it.
    /// </summary>
    public interface IHitAppliedCleanupSystem : ICleanupSystem
    {
    }
}
