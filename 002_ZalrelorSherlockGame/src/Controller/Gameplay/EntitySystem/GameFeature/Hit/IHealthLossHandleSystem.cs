using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Hit
{
    /// <summary>
    /// The system that HealthLossHandleSystem implements, as the factories return it.
    /// </summary>
    public interface IHealthLossHandleSystem : IReactiveSystem
    {
    }
}
