using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match
{
    /// <summary>
    /// The system that HitMatchAdjacentSystem implements, as the factories return it.
    /// </summary>
    public interface IHitMatchAdjacentSystem : IReactiveSystem
    {
    }
}
