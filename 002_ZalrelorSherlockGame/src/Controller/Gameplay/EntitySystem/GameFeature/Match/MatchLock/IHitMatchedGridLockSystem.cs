using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.MatchLock
{
    /// <summary>
    /// The system that HitMatchedGridLockSystem implements, as the factories return it.
    /// </summary>
    public interface IHitMatchedGridLockSystem : IInitializeSystem, ITearDownSystem
    {
    }
}
