/*
 * Game view controller for editor play that holds a required view and answers window requests from
 * gameplay. The level-goals window request gets a task that succeeds at once and reports "Ready"
 * to each listener, so gameplay continues without any window. The start-level, booster-purchase
 * and exit-level window requests throw NotImplementedException, so a gameplay path that reaches
 * one of them fails instead of showing a window.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    public class Match3GameViewController : IGameViewController
    {
        /// <summary>
        /// A null view throws here, so view is never null once the object exists.
        /// </summary>
        public Match3GameViewController([NotNull] IGameView view)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            this.view = view;
        }

        public IGameView view { get; }

        /// <summary>
        /// The goals model is ignored, and each call returns a new task.
        /// </summary>
        public IShowLevelGoalsWindowTask CreateShowLevelGoalsWindow(IModelList<IGoal> model)
        {
            return new Match3AutoSucceedTask();
        }

        public ITask<StartLevelWindowCloseData> CreateStartLevelWindow(IGameParams gameParams, StartLevelWindowState state)
        {
            throw new NotImplementedException("Level editor doesn't need this functionality");
        }

        public ITask<AlertOption> CreateShowBoosterPurchase(IBoosterProduct boosterProduct, IGameParams gameParams)
        {
            throw new NotImplementedException("Level editor doesn't need this functionality");
        }

        public ITask<ExitLevelWindowCloseData> CreateShowExitLevelWindow(IModelList<IGoal> goals, bool isUnlimitedLivesActive, bool isBoosterUsed)
        {
            throw new NotImplementedException("Level editor doesn't need this functionality");
        }
    }
}
