using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Hit
{
    /// <summary>
    /// The system that DestroyProcessedHitIntentSystem implements, as the factories return it.
    /// </summary>
    public interface IDestroyProcessedHitIntentSystem : IReactiveSystem
    {
    }
}
