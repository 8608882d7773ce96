using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Bonus
{
    /// <summary>
    /// The system that ApplyBonusSystem implements, as the factories return it.
    /// </summary>
    public interface IApplyBonusSystem : IReactiveSystem
    {
    }
}
