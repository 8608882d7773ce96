using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Booster
{
    /// <summary>
    /// The system that ApplyBoosterAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface IApplyBoosterAnimationSystem : IReactiveSystem
    {
    }
}
