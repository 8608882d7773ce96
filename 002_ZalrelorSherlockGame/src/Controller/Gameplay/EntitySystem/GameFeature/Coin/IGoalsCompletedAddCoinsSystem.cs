using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Coin
{
    /// <summary>
    /// The system that GoalsCompletedAddCoinsSystem implements, as the factories return it.
    /// </summary>
    public interface IGoalsCompletedAddCoinsSystem : IReactiveSystem
    {
    }
}
