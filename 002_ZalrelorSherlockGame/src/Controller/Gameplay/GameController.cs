/*
 * Owns the running gameplay session: it starts levels through the task factory, keeps the gameplay
 * that a successful start task returns, routes player actions such as exiting, boosters and
 * extended-move purchases to it, and launches the task that completes or fails a level when the
 * game ends. Setup must run first, because every path reads the controllers and factories stored
 * there. Windows for level goals, level start and level exit are created from prefabs on first use
 * and reused afterwards. Gameplay triggers live in a storage created on first access and disposed
 * with the controller.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.KitOfMovesExtended;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.Sherlock.Game.View.UI.Window.LevelGoals;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.View.UI.Window.Purchase;
using Zalrelor.Sherlock.Game.View.UI.Interaction;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public class GameController : Controller
    , IGameController
    , IGameViewController
    , IActivateBooster
    , IStopGameplay
    , IPurchaseCheckout<IKitOfMovesExtendedProduct>
    , IGameFinisher
    {
        /// <summary>
        /// Null whenever no level is running; isPlaying, gameState and the tutorial handlers all
        /// test it, and StopGameplay resets it.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        IGameplay _gameplay;

        IUpdateManager _updateManager;

        IErrorHandler _errorHandler;

        IGameView _gameView;

        // Services
        IWindowController _windowController;
        IPurchaseController _purchaseController;
        IGameFactory _factory;
        IGameTaskFactory _taskFactory;
        IPlayerController _playerController;
        IGameViewTaskFactory _gameTaskFactory;

        IGameService _gameService;

        // Windows
        IUILevelGoalsWindow _levelGoalsWindow;

        [DisposeMode(DisposeModeType.Required)]
        IUIStartLevelWindow _startLevelWindow;
        [DisposeMode(DisposeModeType.Required)]
        IUIExitLevelWindow _exitLevelWindow;

        // Renderers
        [DisposeMode(DisposeModeType.Required)]
        IDataRendererFactory<IInventoryItem<BoosterType, IBoosterProduct>> _boostersRendererFactory;
        [DisposeMode(DisposeModeType.Required)]
        IDataRendererFactory<IGoal> _goalRendererFactory;

        IOptionsController _optionsController;

        [DisposeMode(DisposeModeType.Required)]
        IGameplayTriggerStorage _triggerStorage;
        #region Properties

        /// <summary>
        /// Reading any trigger creates the trigger storage if needed, so triggers exist before a
        /// gameplay does and the same storage is handed to every start-level task.
        /// </summary>
        public ITrigger swapTrigger => GetTriggerStorage()?.swapTrigger;

        public ITrigger stateTrigger => GetTriggerStorage()?.stateTrigger;

        public ITrigger fieldIdleTrigger => GetTriggerStorage()?.fieldIdleTrigger;

        #endregion

        protected override LogSection defaultLogSection
        {
            get { return LogSection.Gameplay; }
        }

        /// <summary>
        /// All twelve arguments are checked before any field is assigned, so a null one leaves the
        /// controller unset. The two renderer factories are created here and disposed with the
        /// controller, and the controller registers itself as checkout for the extended move kit
        /// before marking setup done.
        /// </summary>
        public void Setup(
            IPlayerController playerController,
            IWindowController windowController,
            IPurchaseController purchaseController,
            IOptionsController optionsController,
            IUpdateManager updateManager,
            IGameService gameService,
            IGameFactory gameFactory,
            IGameTaskFactory taskFactory,
            IGameViewTaskFactory gameViewTaskFactory,
            ICommonFactory commonFactory,
            IGameView gameView,
            IErrorHandler errorHandler)
        {
            if (windowController == null) throw new ArgumentNullException(nameof(windowController));
            if (playerController == null) throw new ArgumentNullException(nameof(playerController));
            if (purchaseController == null) throw new ArgumentNullException(nameof(purchaseController));
            if (optionsController == null) throw new ArgumentNullException(nameof(optionsController));
            if (updateManager == null) throw new ArgumentNullException(nameof(updateManager));
            if (gameService == null) throw new ArgumentNullException(nameof(gameService));
            if (gameViewTaskFactory == null) throw new ArgumentNullException(nameof(gameViewTaskFactory));
            if (gameFactory == null) throw new ArgumentNullException(nameof(gameFactory));
            if (taskFactory == null) throw new ArgumentNullException(nameof(taskFactory));
            if (commonFactory == null) throw new ArgumentNullException(nameof(commonFactory));
            if (gameView == null) throw new ArgumentNullException(nameof(gameView));
            if (errorHandler == null) throw new ArgumentNullException(nameof(errorHandler));

            _windowController = windowController;
            _gameView = gameView;
            _gameTaskFactory = gameViewTaskFactory;

            _updateManager = updateManager;
            _gameService = gameService;

            _errorHandler = errorHandler;
            _taskFactory = taskFactory;
            _factory = gameFactory;
            _playerController = playerController;
            _purchaseController = purchaseController;
            _optionsController = optionsController;

            _boostersRendererFactory = commonFactory.CreateDataRendererFactory<IInventoryItem<BoosterType, IBoosterProduct>>();
            _goalRendererFactory = commonFactory.CreateDataRendererFactory<IGoal>();

            _purchaseController.RegisterCheckout(PurchaseItemType.KitOfMovesExtended, this);

            SetupComplete();
        }

        #region Public method

        public IGameView view => _gameView;

        public IGameplay gameplay => _gameplay;

        public bool isPlaying => _gameplay != null;

        public bool isFieldIdle => isPlaying && _gameplay.isFieldIdle;

        /// <summary>
        /// With no gameplay the state is None rather than an exception.
        /// </summary>
        public GameState gameState
        {
            get
            {
                if(!isPlaying)
                {
                    return GameState.None;
                }
                return _gameplay.state;
            }
        }

        /// <summary>
        /// Starts the next level only if it does not pass the configured maximum: a player at level
        /// 49 with maxLevel 50 plays level 50, while a player at level 50 gets the alert instead. A
        /// missing player or missing options only logs an error.
        /// </summary>
        public void ClaimPlay()
        {
            var player = _playerController?.current;
            var options = _optionsController?.options;

            if (player != null && options != null)
            {
                if (player.level + 1 <= options.maxLevel)
                {
                    Play();
                }
                else
                {
                    _windowController.ShowAlert(
                        Lang.startLevelMoreThenMaxText.ToString(),
                        Lang.startLevelMoreThenMaxTitle.ToString(),
                        null, true);
                }
            }
            else
            {
                if (player == null)
                {
                    ULog.Error("Failed attempt start play level: player is not set");
                }
                else
                {
                    ULog.Error("Failed attempt start play level: options is not set");
                }
            }
        }

        /// <summary>
        /// Each call builds a new start-level task for the current player with the shared trigger
        /// storage; the caller's onComplete is attached to that task, and OnStartLevelComplete then
        /// takes over the resulting gameplay.
        /// </summary>
        public void Play(
            PlayLevelParams playLevelParams = default(PlayLevelParams),
            TaskDidExecuteCallback<ITask<IGameplay>, IGameplay> onComplete = null)
        {
            var task = _taskFactory.CreateStartLevel(_playerController.current, GetTriggerStorage(), playLevelParams);

            task.AddOnCompleteCallback(onComplete);
            ExecuteTask(task, OnStartLevelComplete);
        }

        /// <summary>
        /// Only builds the task; the caller decides when to run it.
        /// </summary>
        public ITask<object> CreatePlayLevel(bool skipGoals = false)
        {
            // Unlike the restart, this path is not a replay.
            var playGameParams = new PlayLevelParams(isReplay: false, skipGoals: skipGoals);
            return _taskFactory.CreatePlayLevel(playGameParams);
        }

        /// <summary>
        /// Both checks run first, so calling this with no level running throws instead of doing
        /// nothing.
        /// </summary>
        public void ExitLevel()
        {
            CheckIsGameplayCreated();
            CheckIsSetupCompleted();

            // Если игрок не успел сделать ни одного хода - его нужно просто записать в проигравшие, без диалогов, чтобы отдать жизнь.
            // Иначе диалог выхода показывается, если выполнено хотя бы одно из условий:
            // 1. Игрок использовал бустер
            // 2. Есть прогресс хотя бы по одному заданию
            // 3. У игрока нет безлимитных жизней
            if(_gameplay.turnCount > 0)
            {
                var player = _playerController.current;
                var gameParams = _gameplay.gameParams;
                var hasInfinityLives = player.lives?.isUnlimited ?? false;
                var isBoosterUsed = gameParams.selectedBoosters.Count > 0;
                var anyGoalIncomplete = false;
                // A goal counts here once its remaining count is below its total, for example 7 of
                // 10 left; null goals are skipped and the loop stops at the first match.
                foreach(var goal in gameParams.goals)
                {
                    if(goal != null && goal.countRemaining < goal.countTotal)
                    {
                        anyGoalIncomplete = true;
                        break;
                    }
                }

                // The dialog is skipped only when no booster was selected, no goal has progress
                // and lives are unlimited; then the level ends at once as an interrupt.
                var strictExit = isBoosterUsed || anyGoalIncomplete || !hasInfinityLives;
                if(strictExit)
                {
                    // The exit window is created once and kept in the same field
                    // CreateShowExitLevelWindow uses, so both paths share one instance.
                    if(_exitLevelWindow == null)
                    {
                        _exitLevelWindow = CreateWindowFromPrefab<IUIExitLevelWindow>(_windowController, _windowController.prefabProvider.exitLevel);
                        _exitLevelWindow.goalRendererFactory = _goalRendererFactory;
                    }
                    // The player's choice is handled in OnShowExitGameComplete, which finishes the
                    // level only for the Exit option.
                    ExecuteTask(_taskFactory.CreateShowExitLevelWindow(_exitLevelWindow, gameParams.goals, _gameplay, hasInfinityLives, isBoosterUsed),
                        OnShowExitGameComplete);
                }
                else
                {
                    _gameplay.RequestFinishGame(FinishGameReason.Interrupt);
                }
            }
            else
            {
                _gameplay.RequestFinishGame(FinishGameReason.NotPlayed);
            }
        }

        /// <summary>
        /// Rejects non-active booster types with ArgumentOutOfRangeException before checking that
        /// gameplay exists; the return value is whatever the gameplay reports for the activation.
        /// </summary>
        public bool ActivateBooster(BoosterType type)
        {
            if(!type.IsActive())
            {
                throw new ArgumentOutOfRangeException(nameof(type));
            }
            CheckIsGameplayCreated();
            CheckIsSetupCompleted();

            return _gameplay.ActivateBooster(type);
        }

        public void CancelBooster()
        {
            CheckIsGameplayCreated();
            CheckIsSetupCompleted();

            _gameplay.CancelBooster();
        }

        #endregion

        #region Create

        public IShowLevelGoalsWindowTask CreateShowLevelGoalsWindow(IModelList<IGoal> goals)
        {
            if (_levelGoalsWindow == null)
            {
                _levelGoalsWindow = CreateWindowFromPrefab<IUILevelGoalsWindow>(_windowController, _windowController.prefabProvider.levelGoals);
                _levelGoalsWindow.goalRendererFactory = _goalRendererFactory;
            }

            return _gameTaskFactory.CreateShowLevelGoalsWindow(_levelGoalsWindow, goals);
        }

        /// <summary>
        /// Creates the start window on first use and gives it both booster and goal renderers;
        /// later calls reuse the same window with new parameters and state.
        /// </summary>
        public ITask<StartLevelWindowCloseData> CreateStartLevelWindow(IGameParams gameParams, StartLevelWindowState state)
        {
            if (_startLevelWindow == null)
            {
                _startLevelWindow = CreateWindowFromPrefab<IUIStartLevelWindow>(_windowController, _windowController.prefabProvider.startLevel);
                _startLevelWindow.boosterRendererFactory = _boostersRendererFactory;
                _startLevelWindow.goalRendererFactory = _goalRendererFactory;
            }

            return _taskFactory.CreateShowStartLevelWindow(gameParams, _startLevelWindow, state);
        }

        /// <summary>
        /// Создаёт задачу на показ диалога о том, что игрок хочет выйти из игры.
        /// </summary>
        /// <param name="goals">Цели, которые необходимо выполнить</param>
        /// <param name="isUnlimitedLivesActive">Активны ли у игрока безлимитные жизни</param>
        /// <param name="isBoosterUsed">Была ли использована ампула</param>
        public ITask<ExitLevelWindowCloseData> CreateShowExitLevelWindow(
            IModelList<IGoal> goals, bool isUnlimitedLivesActive, bool isBoosterUsed)
        {
            // The window is shared with ExitLevel, and the current gameplay is passed to the task,
            // so this is meant for a running level.
            if (_exitLevelWindow == null)
            {
                _exitLevelWindow = CreateWindowFromPrefab<IUIExitLevelWindow>(_windowController, _windowController.prefabProvider.exitLevel);
                _exitLevelWindow.goalRendererFactory = _goalRendererFactory;
            }

            return _taskFactory.CreateShowExitLevelWindow(_exitLevelWindow, goals, _gameplay, isUnlimitedLivesActive, isBoosterUsed);
        }

        public ITask<AlertOption> CreateShowBoosterPurchase(IBoosterProduct boosterProduct, IGameParams gameParams)
        {
            // A new booster purchase window is created on every call and not cached, unlike the
            // other windows.
            var view = CreateWindowFromPrefab<IUIBoosterPurchaseWindow>(_windowController, _windowController.prefabProvider.booserPurchase);

            return _taskFactory.CreateShowBoosterPurchase(view, boosterProduct, gameParams);
        }

        /// <summary>
        /// Запускает задачу завершения игры.
        /// </summary>
        /// <param name="game">Завершаемая игра</param>
        /// <param name="gameParams">Параметры завершаемой игры</param>
        /// <param name="handler">Обработчик завершения игры. Через него передаются призы, задания и т.д.</param>
        /// <param name="moves">Колличество ходов.</param>
        /// <param name="reason">Причина завершения</param>
        public void FinishGame(
            IGame game,
            IGameParams gameParams,
            IFinishGameHandler handler,
            int moves,
            int bonusCoins,
            FinishGameReason reason)
        {
            // Rejects None and any value outside the enum with InvalidEnumArgumentException before
            // choosing a task.
            if (!Enum.IsDefined(typeof(FinishGameReason), reason) || reason == FinishGameReason.None)
            {
                throw new InvalidEnumArgumentException(nameof(reason), (int)reason, typeof(FinishGameReason));
            }

            // Only Complete goes to the complete-level task, which is also the only one given the
            // bonus coins; every other reason goes to the fail-level task along with the reason.
            if (reason == FinishGameReason.Complete)
            {
                ExecuteTask(_taskFactory.CreateCompleteLevel(game, gameParams, handler, moves, bonusCoins));
            }
            else
            {
                ExecuteTask(_taskFactory.CreateFailLevelTask(game, gameParams, handler, moves, reason));
            }
        }

        #endregion


        #region IStopGameplay

        /// <summary>
        /// Stopping also drops the reference, so isPlaying turns false and the next start sets a
        /// fresh gameplay.
        /// </summary>
        public void StopGameplay()
        {
            _gameplay?.StopGameplay();
            _gameplay = null;
        }

        /// <summary>
        /// Unlike StopGameplay this keeps the reference, so the controller still counts as playing
        /// afterwards.
        /// </summary>
        public void LeaveGameplay()
        {
            _gameplay?.LeaveGameplay();
        }

        #endregion

        #region IPurchaseCheckout

        public ITask<object> CreatePurchaseCheckout(IKitOfMovesExtendedProduct purchasable, string transactionUid)
        {
            // Throws when no level is running, since the checkout task is built around the current
            // gameplay.
            if (_gameplay == null) throw new ArgumentNullException("_gameplay");
            if (purchasable == null) throw new ArgumentNullException(nameof(purchasable));

            CheckIsSetupCompleted();

            return _taskFactory.CreateKitOfMovesExtendedCheckout(_gameplay, purchasable);
        }

        #endregion

        #region IGameViewController

        /// <summary>
        /// Tutorial events reach the gameplay only while a level runs; start and step completion
        /// pass true, false, a step start sets the second flag as well, and tutorial completion
        /// clears both.
        /// </summary>
        public void OnTutorialStarted()
        {
            if (isPlaying)
            {
                _gameplay.SetTutorialParams(true, false);
            }
        }

        public void OnTutorialCompleted()
        {
            if (isPlaying)
            {
                _gameplay.SetTutorialParams(false, false);
            }
        }

        public void OnTutorialStepStarted()
        {
            if (isPlaying)
            {
                _gameplay.SetTutorialParams(true, true);
            }
        }

        public void OnTutorialStepCompleted()
        {
            if (isPlaying)
            {
                _gameplay.SetTutorialParams(true, false);
            }
        }

        /// <summary>
        /// Returns false without asking the gameplay when none exists.
        /// </summary>
        public bool CheckIfAnimationRunning(AnimationId animationId)
        {
            return isPlaying && _gameplay.CheckIfAnimationRunning(animationId);
        }

        #endregion

        /// <summary>
        /// Disposes the trigger storage, the gameplay, the renderer factories and the start and
        /// exit windows; the injected services are only dropped, not disposed.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _triggerStorage?.Dispose();
            _triggerStorage = null;

            _gameplay?.Dispose();
            _gameplay = null;

            _factory = null;
            _taskFactory = null;
            _updateManager = null;
            _gameTaskFactory = null;
            _errorHandler = null;
            _playerController = null;
            _windowController = null;
            _purchaseController = null;
            _optionsController = null;

            _gameView = null;

            _boostersRendererFactory?.Dispose();
            _boostersRendererFactory = null;
            _goalRendererFactory?.Dispose();
            _goalRendererFactory = null;

            _startLevelWindow?.Dispose();
            _startLevelWindow = null;
            _exitLevelWindow?.Dispose();
            _exitLevelWindow = null;

            _gameService = null;
        }

        #region Private logic

        /// <summary>
        /// A gameplay that is still running is stopped before the new one replaces it. A null
        /// result starts nothing, and an error goes to the error handler.
        /// </summary>
        void OnStartLevelComplete(ITaskResult<ITask<IGameplay>, IGameplay> result)
        {
            if (result.error == null)
            {
                if(_gameplay != null)
                {
                    StopGameplay();
                }
                _gameplay = result.data;
                if (_gameplay != null)
                {
                    ExecuteTask(_taskFactory.CreateStartGameplay(_gameplay));
                }
            }
            else
            {
                _errorHandler.HandleError(result.error, null, true);
            }
        }

        /// <summary>
        /// Any option other than Exit closes the dialog and leaves the level running.
        /// </summary>
        void OnShowExitGameComplete(ITaskResult<ITask<ExitLevelWindowCloseData>, ExitLevelWindowCloseData> result)
        {
            if(result.error == null)
            {
                if(result.data.option == ExitLevelOption.Exit)
                {
                    _gameplay.RequestFinishGame(FinishGameReason.Interrupt);
                }
            }
            else
            {
                _errorHandler.HandleError(result.error, null, true);
            }
        }

        void CheckIsGameplayCreated()
        {
            if (_gameplay == null)
            {
                throw new InvalidOperationException("Gameplay hasn't been created yet!");
            }
        }

        IGameplayTriggerStorage GetTriggerStorage()
        {
            // Creates the storage on the first call and returns the same instance afterwards until
            // dispose clears it.
            return _triggerStorage ?? (_triggerStorage = new GameplayTriggerStorage());
        }

        #endregion
    }
}
