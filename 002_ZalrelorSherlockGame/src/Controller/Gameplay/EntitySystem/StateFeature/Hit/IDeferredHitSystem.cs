using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Hit
{
    /// <summary>
    /// The system that DeferredHitSystem implements, as the factories return it.
    /// </summary>
    public interface IDeferredHitSystem : IReactiveSystem
    {
    }
}
