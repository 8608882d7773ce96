/*
 * Declares a view-side controller that holds an IGameView and creates the tasks for the level
 * windows. Its methods mirror those in IGameTaskFactory but take no window instance, and its exit
 * window call also takes no IGameplay.
 */
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.Sherlock.Game.View.UI.Window.LevelGoals;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public interface IGameViewController
    {
        IGameView view { get; }

        [NotNull]
        IShowLevelGoalsWindowTask CreateShowLevelGoalsWindow(IModelList<IGoal> model);

        ITask<StartLevelWindowCloseData> CreateStartLevelWindow(IGameParams gameParams, StartLevelWindowState state);

        ITask<ExitLevelWindowCloseData> CreateShowExitLevelWindow(IModelList<IGoal> goals,
            bool isUnlimitedLivesActive, bool isBoosterUsed);

        /// <summary>
        /// Both the product and the params are annotated NotNull here, while the arguments of the
        /// other methods carry no annotation.
        /// </summary>
        ITask<AlertOption> CreateShowBoosterPurchase([NotNull] IBoosterProduct boosterProduct,
            [NotNull] IGameParams gameParams);
    }
}
