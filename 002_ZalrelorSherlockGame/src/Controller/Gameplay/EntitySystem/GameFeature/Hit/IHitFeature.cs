using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Hit
{
    /// <summary>
    /// The system that HitFeature implements, as the factories return it.
    /// </summary>
    public interface IHitFeature : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
    {
    }
}
