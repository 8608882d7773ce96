/*
 * Builds the game service's SQLite-backed tasks. Each public method resolves a task type through
 * the base factory's Resolve, passes its arguments to that task's Setup, and returns the
 * configured task without running it. Argument checks made here throw before any task is resolved.
 * The options controller is the only state kept. Its current options are read at creation time for
 * starting a game and for moving to the next chapter, so those tasks see the options as they were
 * when the task was created.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Model.Response.Game;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game {
    public class SQLiteGameServiceTaskFactory : SQLiteServiceTaskFactory, IGameServiceTaskFactory {
        /// <summary>
        /// Held from construction until DoManagedDispose sets it to null. StartGame and
        /// CreateNextChapter dereference it, so they must not be called after disposal.
        /// </summary>
        private IOptionsController _optionsController;

        /// <exception cref="ArgumentNullException"><paramref name="optionsController"/> is <c>null</c>.</exception>
        public SQLiteGameServiceTaskFactory([NotNull] IDependencyInjection dependencyInjection,
            [NotNull] IOptionsController optionsController) : base(dependencyInjection)
        {
            if (optionsController == null) {
                throw new ArgumentNullException(nameof(optionsController));
            }
            _optionsController = optionsController;
        }

        public ITask<object> CreateSetMouseName(string mouseName)
        {
            // Null and empty names are both rejected with ArgumentNullOrEmptyException, so no task
            // is resolved for them.
            if (string.IsNullOrEmpty(mouseName)) {
                throw new Zalrelor.UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException(nameof(mouseName), mouseName);
            }
            var task = this.Resolve<SQLiteSetMouseNameTask>();
            task.Setup(mouseName);
            return task;
        }
        
        public ITask<BoolResponseData> CreateSetNotifyEnabled(bool enabled)
        {
            var task = this.Resolve<SQLiteSetNotifyEnabledTask>();
            task.Setup(enabled);
            return task;
        }

        public ITask<ITutorialComplete> CreateCompleteTutorial(string tutorialId)
        {
            var task = this.Resolve<SQLiteCompleteTutorialTask>();
            task.Setup(tutorialId);
            return task;
        }
        
        public ITask<object> CreateUseBooster(BoosterType boosterType)
        {
            // A booster type for which IsActive returns false is refused with
            // ArgumentOutOfRangeException before any task exists.
            if (!boosterType.IsActive()) {
                throw new ArgumentOutOfRangeException(nameof(boosterType));
            }

            var task = this.Resolve<SQLiteUseBoosterTask>();
            task.Setup(boosterType);
            return task;
        }
        
        public ITask<PlayerGameData> StartGame(IGameParams gameParams)
        {
            var task = this.Resolve<SQLiteStartGame>();
            // Passes the options object current at this call, together with the caller's game
            // parameters.
            task.Setup(_optionsController.options, gameParams);
            return task;
        }

        public ITask<FinishGameResponseData> FinishGame(int gameId, int moves, int goals, FinishGameReason reason, int bonusCoins)
        {
            var task = this.Resolve<SQLiteFinishGameTask>();
            task.Setup(gameId, moves, goals, reason, bonusCoins);
            return task;
        }

        public ITask<object> CreateSaveScene(string data)
        {
            var task = this.Resolve<SQLiteSaveSceneTask>();
            task.Setup(data);
            return task;
        }
        
        public ITask<IInvestigationLogEntry> CreateInvestigationStarted()
        {
            var task = this.Resolve<SQLiteInvestigationStartedTask>();
            // Setup is called even though it takes no arguments, because that is where the task
            // calls SetupComplete.
            task.Setup();
            return task;
        }

        public ITask<IInvestigationLogEntry> CreateDoAction(int missionNum, int actionIndex, int actionCost)
        {
            var task = this.Resolve<SQLiteDoActionTask>();
            task.Setup(missionNum, actionIndex, actionCost);
            return task;
        }

        public ITask<IInvestigationLogEntry> CreateStartActionTimer(int missionNum, int actionIndex)
        {
            var task = this.Resolve<SQLiteStartTimerTask>();
            task.Setup(missionNum, actionIndex);
            return task;
        }

        public ITask<IInvestigationLogEntry> CreateSpeedUpActionTimer(int missionNum, int actionIndex, string speedUpTransactionUid)
        {
            var task = this.Resolve<SQLiteSpeedUpActionTimerTask>();
            task.Setup(missionNum, actionIndex);
            return task;
        }

        public ITask<IInvestigationLogEntry> CreateActionCompleted(int missionNum, int actionIndex, bool missionCompleted)
        {
            var task = this.Resolve<SQLiteActionCompletedTask>();
            task.Setup(missionNum, actionIndex, missionCompleted);
            return task;
        }

        public ITask<InvestigationCompletedResponseData> CreateInvestigationCompleted()
        {
            var task = this.Resolve<SQLiteInvestigationCompletedTask>();
            task.Setup();
            return task;
        }

        public ITask<NextChapterResponseData> CreateNextChapter()
        {
            var task = this.Resolve<SQLiteNextChapterTask>();
            // The next-chapter task reads chapter limits, the season count and the star cost from
            // these options, so it gets the options current at this call.
            task.Setup(_optionsController.options);
            return task;
        }

        public ITask<object> CreateSetIntroShowed()
        {
            var task = this.Resolve<SQLiteSetIntroShowedTask>();
            task.Setup();
            return task;
        }

        public ITask<object> CreateAppRate(int rate)
        {
            var task = this.Resolve<SQLiteAppRateTask>();
            task.Setup(rate);
            return task;
        }

        protected override void DoManagedDispose()
        {
            // Dropping the reference releases the options controller. After this, the methods that
            // read it must not be used.
            _optionsController = null;
        }
    }
}
