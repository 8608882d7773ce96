/*
 * Reports the end of a level to the game service and, once the server answers, records the outcome
 * in analytics, spends the passive boosters chosen for the level, turns the returned prize data
 * into prize objects and hands them to the finish handler with a one-shot way to consume them. A
 * subclass must call the parameterised SetupComplete before the task runs, because DoExecute and
 * the response handler read the game, parameters and handler stored there. After the handler is
 * notified, the subclass takes over through ProceedFinish and can use the protected helpers to
 * leave for the main location, stop play or restart the level.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Prize;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Prize;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Response.Game;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public abstract class FinishGameTask : GameTaskBase, ILeaveGameDelegate
    {
        int _moves;
        int _bonusCoins;
        FinishGameReason _reason;
        IGame _game;
        IGameParams _gameParams;
        IFinishGameHandler _handler;

        IGameService _gameService;
        IInventoryController _inventoryController;
        IUIController _uiController;
        IGameController _gameController;
        IPrizeController _prizeController;

        List<IPrize> _prizeList; // Хранится, чтобы не передавать значение через колбэки

        #region Protected abstract

        protected abstract void ProceedFinish();
        protected abstract void OnMoveToMainComplete(ITaskResult<ITask<object>, object> moveResult);

        #endregion

        /// <summary>
        /// All five collaborators are checked when the task is built, so a null one fails
        /// construction with ArgumentNullException instead of failing later inside a response
        /// callback.
        /// </summary>
        protected FinishGameTask(
            [NotNull] IInventoryController inventoryController,
            [NotNull] IUIController uiController,
            [NotNull] IGameController gameController,
            [NotNull] IPrizeController prizeController,
            [NotNull] IGameService gameService)
        {
            _inventoryController = inventoryController ?? throw new ArgumentNullException(nameof(inventoryController));
            _uiController = uiController ?? throw new ArgumentNullException(nameof(uiController));
            _gameController = gameController ?? throw new ArgumentNullException(nameof(gameController));
            _prizeController = prizeController ?? throw new ArgumentNullException(nameof(prizeController));
            _gameService = gameService ?? throw new ArgumentNullException(nameof(gameService));
        }

        /// <summary>
        /// True once at least one move was made; with a count of zero or less, no passive boosters
        /// are spent after the finish.
        /// </summary>
        protected bool isMoved
        {
            get { return _moves > 0; }
        }

        /// <summary>
        /// Does nothing here; the task passes itself to the handler as the ILeaveGameDelegate, so a
        /// subclass overrides this to react when it is asked to leave.
        /// </summary>
        public virtual void LeaveGame()
        {
        }

        /// <summary>
        /// Stores the data the finish request needs and only then marks setup as done; without a
        /// bonus argument, 0 bonus coins are sent to the server.
        /// </summary>
        protected void SetupComplete(
            [NotNull] IGame game,
            [NotNull] IGameParams gameParams,
            [NotNull] IFinishGameHandler handler,
            int moves,
            FinishGameReason reason,
            int bonusCoins = 0)
        {
            _game = game ?? throw new ArgumentNullException(nameof(game));
            _gameParams = gameParams ?? throw new ArgumentNullException(nameof(gameParams));
            _handler = handler ?? throw new ArgumentNullException(nameof(handler));

            _moves = moves;
            _reason = reason;
            _bonusCoins = bonusCoins;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            int goalCompletes = 0;
            var goals = _gameParams.goals;
            // Packs goal completion into a bit mask where bit i stands for goal i: with three
            // goals of which the first and third are done, the mask is 1 | 4 = 5.
            for (int i = 0, cnt = goals.count; i < cnt; ++i)
            {
                if (goals[i].isCompleted) goalCompletes |= 1 << i;
            }

            _gameService.FinishGame(_game.gameId, _moves, goalCompletes, _reason, _bonusCoins, onRequestComplete);
        }

        protected void MoveToMainLocation()
        {
            // Gameplay is left before the location screen is shown, and the show task runs as a
            // child of this task so its result comes back through OnMoveToMainComplete.
            _gameController.LeaveGameplay();

            ExecuteChildTask(_uiController.CreateShowLocationTask(), OnMoveToMainComplete);
        }

        protected void StopGamePlay()
        {
            _gameController.StopGameplay();
        }

        protected void RestartGame()
        {
            // The restart plays the same level again as a replay and still shows the goals.
            var playGameParams = new PlayLevelParams(isReplay: true, skipGoals: false);
            _gameController.Play(playGameParams);
        }

        /// <summary>
        /// Only drops references; a ConsumePrize call after this finds no list and only logs an
        /// error.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _game = null;
            _handler = null;
            _gameParams = null;

            _gameService = null;
            _inventoryController = null;
            _prizeController = null;
            _gameController = null;
            _uiController = null;
            _prizeList = null;
        }

        #region Private logic

        /// <summary>
        /// Обработчик результата запроса на завершение финиша
        /// </summary>
        /// <param name="r">Результат</param>
        void onRequestComplete(IResult<FinishGameResponseData> r)
        {
            // A response that arrives after the task has left its working phase is ignored
            // entirely, analytics included.
            if (isWorkingPhase)
            {
                int levelNum = _gameParams.levelNum;

                // Analytics is sent before the error check, so the outcome is recorded even when
                // the request failed; Complete and NotPlayed have their own events and every other
                // reason is logged as a failure with that reason.
                switch (_reason)
                {
                    case FinishGameReason.Complete:
                        SAnalytics.progression.LevelComplete(levelNum, _moves);
                        break;
                    case FinishGameReason.NotPlayed:
                        SAnalytics.progression.LevelCancel(levelNum);
                        break;
                    default:
                        SAnalytics.progression.LevelFail(levelNum, _reason, _moves);
                        break;
                }

                if (r.error == null)
                {
                    // Selected passive boosters are charged only when the player made a move, so
                    // leaving without moving keeps them; active boosters are not spent here.
                    if (isMoved)
                    {
                        var selectedBoosters = _gameParams.selectedBoosters;
                        for (int i = 0, n = selectedBoosters.Count; i < n; ++i)
                        {
                            var boosterType = selectedBoosters[i];

                            if (boosterType.IsPassive())
                            {
                                _inventoryController.SpendBooster(boosterType, ItemSpendContext.Apply);
                            }
                        }
                    }

                    // A missing data object or prize list yields an empty list, and the handler is
                    // still called with it.
                    var prizes = r.data?.prizes;
                    var prizeList = new List<IPrize>();

                    if (prizes != null)
                    {
                        for (int i = 0, cnt = prizes.Count; i < cnt; ++i)
                        {
                            prizeList.Add(new Model.Prize.Prize(prizes[i]));
                        }
                    }

                    // Отдаём обработчику завершения флоу.
                    // Даём ему в аргумент способ потребления призов.
                    // Пусть отреагирует и потребит
                    _prizeList = prizeList;
                    // _prizeList is set just before this call so ConsumePrize works even if the
                    // handler calls it at once, and ProceedFinish runs only after the handler
                    // returns.
                    _handler.Finished(prizeList, this, ConsumePrize);

                    ProceedFinish();
                }
                else
                {
                    // On a failed request the task fails with the finish error code and the
                    // request's error attached; no boosters are spent and the handler is not
                    // called.
                    FailWith(
                        GameErrorCode.FINISH_GAME_REQUEST_FAILED,
                        "FinishGame request failed",
                        Lang.gameErrorFinishGameRequestFailedMsg,
                        r.error);
                }
            }
        }

        /// <summary>
        /// Clears the stored list before consuming it, so prizes are consumed at most once: a
        /// second call, or one after dispose, only logs an error.
        /// </summary>
        void ConsumePrize()
        {
            if (_prizeList != null)
            {
                var prizeList = _prizeList;
                _prizeList = null;

                _prizeController.ConsumePrizes(prizeList);
            }
            else
            {
                ULog.Error("FinishGameTask - Trying to consume prizes, when prize list is null");
            }
        }

        #endregion
    }
}
