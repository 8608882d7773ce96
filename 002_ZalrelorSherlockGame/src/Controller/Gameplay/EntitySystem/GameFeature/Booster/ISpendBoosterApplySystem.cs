using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Booster
{
    /// <summary>
    /// The system that SpendBoosterApplySystem implements, as the factories return it.
    /// </summary>
    public interface ISpendBoosterApplySystem : IReactiveSystem
    {
    }
}
