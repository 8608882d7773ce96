/*
 * Exposes game requests as methods: mouse name, notifications, tutorials, boosters, starting,
 * saving and finishing games, investigation steps, chapters, intro and app rating. Each method
 * builds one task through the game task factory and queues it on the base service's single request
 * queue, and the result goes to the optional handler, typed per request. Only SetMouseName,
 * UseBooster and SpeedUpTimer validate arguments, and they throw before anything is queued; the
 * rest pass values straight to the factory. The factory is owned by the service and disposed with
 * it.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Model.Response.Game;
using Zalrelor.Sherlock.Game.Service.Core;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;

namespace Zalrelor.Sherlock.Game.Service.EndPoint.Game
{
    public class GameService : Core.Service, IGameService
    {
        [DisposeMode(DisposeModeType.Required)] private IGameServiceTaskFactory _taskFactory;

        public GameService(
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] IGameServiceTaskFactory taskFactory)
            : base(commonTaskFactory)
        {
            if (taskFactory == null)
            {
                throw new ArgumentNullException(nameof(taskFactory));
            }

            _taskFactory = taskFactory;
        }

        public void SetMouseName(string mouseName, DidComplete onComplete)
        {
            // Null or empty names throw here, so no request is built; a name of only whitespace
            // still passes.
            if (string.IsNullOrEmpty(mouseName))
            {
                throw new ArgumentNullOrEmptyException(nameof(mouseName), mouseName);
            }

            var task = _taskFactory.CreateSetMouseName(mouseName);
            EnqueueRequest(task, onComplete);
        }
        
        public void SetNotifyEnabled(bool enabled, DidComplete<BoolResponseData> onComplete)
        {
            EnqueueRequest(_taskFactory.CreateSetNotifyEnabled(enabled), onComplete);
        }

        /// <summary>
        /// Unlike the mouse name, tutorialId is not checked here, so null or empty ids reach the
        /// factory.
        /// </summary>
        public void CompleteTutorial(string tutorialId, DidComplete<ITutorialComplete> onComplete)
        {
            EnqueueRequest((_taskFactory.CreateCompleteTutorial(tutorialId)), onComplete);
        }

        public void UseBooster(BoosterType boosterType, DidComplete onComplete)
        {
            // Only boosters for which IsActive returns true may be used; any other value throws
            // ArgumentOutOfRangeException before a task is created.
            if (!boosterType.IsActive())
            {
                throw new ArgumentOutOfRangeException(nameof(boosterType));
            }
            
            EnqueueRequest(_taskFactory.CreateUseBooster(boosterType), onComplete);
        }

        public void StartGame(IGameParams gameParams, DidComplete<PlayerGameData> onComplete = null)
        {
            // The handler is optional; with null, only the base pre- and post-result hooks run for
            // this request.
            EnqueueRequest(_taskFactory.StartGame(gameParams), onComplete);
        }

        public void SaveScene(string data, DidComplete onComplete = null)
        {
            EnqueueRequest(_taskFactory.CreateSaveScene(data), onComplete);
        }

        public void InvestigationStarted(DidComplete<IInvestigationLogEntry> onComplete = null)
        {
            EnqueueRequest(_taskFactory.CreateInvestigationStarted(), onComplete);
        }

        public void DoAction(int missionNum, int actionIndex, int actionCost,
            DidComplete<IInvestigationLogEntry> onComplete = null)
        {
            // missionNum, actionIndex and actionCost reach the factory with no range check in this
            // class.
            EnqueueRequest(_taskFactory.CreateDoAction(missionNum, actionIndex, actionCost), onComplete);
        }

        public void StartTimer(int missionNum, int actionIndex, DidComplete<IInvestigationLogEntry> onComplete = null)
        {
            EnqueueRequest(_taskFactory.CreateStartActionTimer(missionNum, actionIndex), onComplete);
        }

        public void SpeedUpTimer(int missionNum, int actionIndex, string speedUpTransactionUid,
            DidComplete<IInvestigationLogEntry> onComplete = null)
        {
            // A speed-up needs a transaction uid; null or empty throws
            // ArgumentNullOrEmptyException and nothing is queued.
            if (string.IsNullOrEmpty(speedUpTransactionUid))
            {
                throw new ArgumentNullOrEmptyException(nameof(speedUpTransactionUid), speedUpTransactionUid);
            }

            EnqueueRequest(_taskFactory.CreateSpeedUpActionTimer(missionNum, actionIndex, speedUpTransactionUid),
                onComplete);
        }

        public void ActionCompleted(int missionNum, int actionIndex, bool missionCompleted,
            DidComplete<IInvestigationLogEntry> onComplete = null)
        {
            EnqueueRequest(_taskFactory.CreateActionCompleted(missionNum, actionIndex, missionCompleted), onComplete);
        }

        public void FinishGame(
            int gameId,
            int moves,
            int goals,
            FinishGameReason reason,
            int bonusCoins,
            DidComplete<FinishGameResponseData> onComplete = null)
        {
            // All five finish values go into a single request, unchanged.
            EnqueueRequest(_taskFactory.FinishGame(gameId, moves, goals, reason, bonusCoins), onComplete);
        }

        public void InvestigationCompleted(DidComplete<InvestigationCompletedResponseData> onComplete)
        {
            EnqueueRequest(_taskFactory.CreateInvestigationCompleted(), onComplete);
        }

        public void NextChapter(DidComplete<NextChapterResponseData> onComplete = null)
        {
            EnqueueRequest((_taskFactory.CreateNextChapter()), onComplete);
        }
        
        public void SetIntroShowed(DidComplete onComplete = null)
        {
            EnqueueRequest((_taskFactory.CreateSetIntroShowed()), onComplete);
        }
        public void AppRate(int rate, DidComplete onComplete = null)
        {
            EnqueueRequest((_taskFactory.CreateAppRate(rate)), onComplete);
        }
        
        /// <summary>
        /// Disposes the owned task factory; the null-conditional call and the reset make a repeated
        /// call harmless.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _taskFactory?.Dispose();
            _taskFactory = null;
        }
    }
}
