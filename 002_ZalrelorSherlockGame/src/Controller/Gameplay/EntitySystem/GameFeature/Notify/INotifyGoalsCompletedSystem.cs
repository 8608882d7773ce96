using Entitas;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Notify
{
    /// <summary>
    /// The system that NotifyGoalsCompletedSystem implements, as the factories return it.
    /// </summary>
    public interface INotifyGoalsCompletedSystem : IReactiveSystem
    {
    }
}
