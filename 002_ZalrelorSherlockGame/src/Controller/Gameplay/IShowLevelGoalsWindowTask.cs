using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <summary>
    /// Shows the level goals window; listeners hear "Ready" once the goals have been on screen long
    /// enough for play to start.
    /// </summary>
    public interface IShowLevelGoalsWindowTask : ITask<object>, IAnimationEventDispatcher
    {
    }
}
