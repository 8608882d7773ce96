using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.AccumulativeBonus
{
    /// <summary>
    /// The system that AccumulativeBonusAccumulateAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface IAccumulativeBonusAccumulateAnimationSystem : IReactiveSystem
    {
    }
}
