using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Collect
{
    /// <summary>
    /// The system that HitSubstrateSystem implements, as the factories return it.
    /// </summary>
    public interface IHitSubstrateSystem : IReactiveSystem
    {
    }
}
