using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Collect
{
    /// <summary>
    /// The system that DefaultGoalElementCollectAnimationSystem implements, as the factories return it.
    /// </summary>
    public interface IDefaultGoalElementCollectAnimationSystem : IExecuteSystem
    {
    }
}
