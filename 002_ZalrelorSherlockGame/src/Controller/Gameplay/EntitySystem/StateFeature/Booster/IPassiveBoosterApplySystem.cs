using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Booster
{
    /// <summary>
    /// The system that PassiveBoosterApplySystem implements, as the factories return it.
    /// </summary>
    public interface IPassiveBoosterApplySystem : IExecuteSystem
    {
    }
}
