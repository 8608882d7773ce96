using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.AccumulativeBonus
{
    /// <summary>
    /// The system that AccumulativeBonusActivateSystem implements, as the factories return it.
    /// </summary>
    public interface IAccumulativeBonusActivateSystem : IExecuteSystem
    {
    }
}
