/*
 * Declares a factory for the goals window task; it takes the window and its goal list, both
 * annotated NotNull, and returns an IShowLevelGoalsWindowTask.
 */
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.View.UI.Window.LevelGoals;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public interface IGameViewTaskFactory : IFactory
    {
        [NotNull]
        IShowLevelGoalsWindowTask CreateShowLevelGoalsWindow([NotNull] IUILevelGoalsWindow window,
            [NotNull] IModelList<IGoal> goals);
    }
}
