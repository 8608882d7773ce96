using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Hit
{
    /// <summary>
    /// The system that HitSystem implements, as the factories return it.
    /// </summary>
    public interface IHitSystem : IExecuteSystem
    {
    }
}
