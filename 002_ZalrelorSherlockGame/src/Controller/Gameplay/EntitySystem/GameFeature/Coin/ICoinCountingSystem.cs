using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Coin
{
    /// <summary>
    /// The system that CoinCountingSystem implements, as the factories return it.
    /// </summary>
    public interface ICoinCountingSystem : IReactiveSystem
    {
    }
}
