using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Hit
{
    /// <summary>
    /// The system that TopDownHitSystem implements, as the factories return it.
    /// </summary>
    public interface ITopDownHitSystem : IReactiveSystem, ICleanupSystem
    {
    }
}
