using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.AccumulativeBonus
{
    /// <summary>
    /// The system that AccumulativeBonusAccumulateSystem implements, as the factories return it.
    /// </summary>
    public interface IAccumulativeBonusAccumulateSystem : IReactiveSystem
    {
    }
}
