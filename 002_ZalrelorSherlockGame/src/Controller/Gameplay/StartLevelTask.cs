/*
 * Starts the next level for a player by chaining child tasks. It first checks the level index
 * against the options' maximum level and works out a replay state from the player's lives. If
 * lives are not enough, it shows the lives window. It then runs a pre-game task that builds the
 * GameParams, and either starts play at once or shows the start level window, whose answer leads
 * to starting the game or returning to the location. Setup must be called before execution, and
 * every child callback does nothing once the task has left its working phase.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Player.Lives;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <summary>
    /// Задача для начала прохождения уровня.
    /// </summary>
    public class StartLevelTask : GameTaskBase<IGameplay>
    {
        private IGameController _gameController;

        private ILivesController _livesController;
        private IOptionsController _optionsController;
        private IUIController _uiController;

        private IGameTaskFactory _gameTaskFactory;

        private Model.Player.IPlayer _player;
        private IPreGameParams _preGameParams;

        /// <summary>
        /// Result of the pre-game step; it is handed to both the start level window and the start
        /// game task, and DoInterrupt disposes it.
        /// </summary>
        private IGameParams _gameParams;
        private IGameplay _gameplay;

        /// <summary>
        /// Flags from the caller: isReplay selects the pre-game state in DoExecute, and autoStart
        /// skips the start level window after the pre-game step.
        /// </summary>
        private PlayLevelParams _playLevelParams;
        private IGameplayTriggerStorage _triggerStorage;

        /// <summary>
        /// Stores the collaborators only; per-run data comes from Setup, and without it
        /// CheckIsSetupCompletedOrFail ends DoExecute early.
        /// </summary>
        public StartLevelTask(
            [NotNull] IGameController gameController,
            [NotNull] ILivesController livesController,
            [NotNull] IOptionsController optionsController,
            [NotNull] IUIController uiController,
            [NotNull] IGameTaskFactory gameTaskFactory)
        {
            if (gameController == null)
            {
                throw new ArgumentNullException(nameof(gameController));
            }
            if (livesController == null)
            {
                throw new ArgumentNullException(nameof(livesController));
            }
            if (optionsController == null)
            {
                throw new ArgumentNullException(nameof(optionsController));
            }
            if (uiController == null)
            {
                throw new ArgumentNullException(nameof(uiController));
            }
            if (gameTaskFactory == null)
            {
                throw new ArgumentNullException(nameof(gameTaskFactory));
            }

            this._gameController = gameController;

            this._livesController = livesController;
            this._optionsController = optionsController;
            this._uiController = uiController;

            this._gameTaskFactory = gameTaskFactory;
        }

        /// <summary>
        /// The player is required, while the trigger storage may be null and is only forwarded to
        /// the start game task; SetupComplete marks the task as ready to run.
        /// </summary>
        public void Setup(
            [NotNull] Model.Player.IPlayer player,
            [CanBeNull] IGameplayTriggerStorage triggerStorage,
            PlayLevelParams playLevelParams = default)
        {
            if (player == null)
            {
                throw new ArgumentNullException(nameof(player));
            }

            this._player = player;
            this._playLevelParams = playLevelParams;

            this._triggerStorage = triggerStorage;

            this.SetupComplete();
        }

        protected override void DoExecute()
        {
            if (!this.CheckIsSetupCompletedOrFail())
            {
                return;
            }

            // The index is the player's level plus one, for example level 4 gives index 5; with
            // maxLevel 5 that passes, while level 5 gives index 6 and the task fails as
            // unavailable.
            var levelInd = this.GetLevelIndex();
            if (levelInd > this._optionsController.options.maxLevel)
            {
                this.FailWith(GameErrorCode.LEVEL_UNAVAILABLE, "Level " + levelInd + " does not exist.",
                              Lang.gameErrorLevelUnavailableMsg);
                return;
            }

            // Replay state is chosen only for replays with a lives model: unlimited lives give
            // ReplayWithUnlimLives even when the count is 0, a positive count gives Replay, and
            // zero limited lives or null lives leave Normal.
            var startState = StartGameState.Normal;
            if (this._playLevelParams.isReplay)
            {
                var lives = this._player.lives;
                if (lives != null)
                {
                    if (lives.isUnlimited)
                    {
                        startState = StartGameState.ReplayWithUnlimLives;
                    }
                    else if (lives.count > 0)
                    {
                        startState = StartGameState.Replay;
                    }
                }
            }

            // Built before the lives check so that the start level window state can still be
            // derived from it after a detour through the lives window.
            this._preGameParams = new PreGameParams(startState);

            // Null lives count as not enough, so a player without a lives model is routed through
            // the lives window.
            if (this.IsLivesEnough())
            {
                this.PreGame();
            }
            else
            {
                var livesWindowTask = this._livesController.CreateShowWindow();

                this.ExecuteChildTask(livesWindowTask, this.OnLivesWindowClosed);
            }
        }

        /// <summary>
        /// Null-conditional calls cover an interrupt that arrives before the pre-game or start game
        /// steps have produced anything.
        /// </summary>
        protected override void DoInterrupt()
        {
            this._gameParams?.Dispose();
            this._gameplay?.Dispose();
        }

        /// <summary>
        /// Disposes the pre-game params, which this task itself created, and clears every other
        /// reference so the task holds nothing after disposal.
        /// </summary>
        protected override void DoManagedDispose()
        {
            this._triggerStorage = null;
            this._gameController = null;
            this._livesController = null;
            this._optionsController = null;
            this._uiController = null;

            this._gameTaskFactory = null;
            this._player = null;

            this._preGameParams?.Dispose();
            this._preGameParams = null;
            this._gameParams = null;
            this._gameplay = null;
            this._playLevelParams = default;
        }

        #region Handlers

        /// <summary>
        /// Any successful close of the lives window leads here, whether or not the player actually
        /// gained lives.
        /// </summary>
        private void OnLivesWindowClosed(ITaskResult<ITask<object>, object> res)
        {
            if (!this.isWorkingPhase)
            {
                return;
            }

            if (res.error == null)
            {
                // Lives are read again because the window may have changed them. If they are still
                // not enough, the task ends without starting play.
                if (this.IsLivesEnough())
                {
                    this.PreGame();
                }
                else
                {
                    this.Succeed();
                }
            }
            else
            {
                this.FailWith(GameErrorCode.SHOW_LIVES_WINDOW_FAILED, "Show lives window failed.",
                              Lang.gameErrorShowLivesWindowFailedMsg, res.error);
            }
        }

        /// <summary>
        /// The player's active and passive boosters and the next level index go to the pre-game
        /// task with the default data layer; its GameParams result drives every later step.
        /// </summary>
        private void PreGame()
        {
            var inventory = this._player.inventory;
            var actBoosters = inventory.activeBoosters;
            var psvBoosters = inventory.passiveBoosters;

            var levelInd = this.GetLevelIndex();

            var pre = this._gameTaskFactory.CreatePreGame(actBoosters, psvBoosters,
                                                          levelInd, LevelDataLayer.Default);

            this.ExecuteChildTask(pre, this.OnPreGameTaskCompleted);
        }

        private void OnPreGameTaskCompleted(ITaskResult<ITask<GameParams>, GameParams> res)
        {
            if (!this.isWorkingPhase)
            {
                return;
            }

            if (res.error == null)
            {
                this._gameParams = res.data;

                // With autoStart the start level window is skipped and play starts directly from
                // the freshly built params.
                if (this._playLevelParams.autoStart)
                {
                    this.StartGame();
                }
                else
                {
                    // The window state mirrors the replay state chosen in DoExecute, so the window
                    // can show a replay variant.
                    var windowState = this.GetStartLevelWindowStateByPreGameParams(this._preGameParams);
                    var startLevelWindowTask = this._gameController.CreateStartLevelWindow(this._gameParams, windowState);

                    this.ExecuteChildTask(startLevelWindowTask, this.OnShowStartLevelComplete);
                }
            }
            else
            {
                this.FailWith(GameErrorCode.GAME_PARAMS_CREATION_FAILED, "Game params creation failed.",
                              Lang.gameErrorGameParamsCreationFailedMsg, res.error);
            }
        }

        private void OnShowStartLevelComplete(
            ITaskResult<ITask<StartLevelWindowCloseData>, StartLevelWindowCloseData> res)
        {
            if (!this.isWorkingPhase)
            {
                return;
            }

            if (res.error == null)
            {
                // Null close data is treated like isStartGame being false, so it goes down the
                // decline path.
                if (res.data?.isStartGame == true)
                {
                    this.StartGame();
                }
                else
                {
                    // A decline made from the game screen first returns to the location and
                    // succeeds after that; from any other screen the task succeeds at once.
                    if (this._uiController.currentScreen == Screen.Game)
                    {
                        // Возвращаемся на карту
                        var showLocationTask = this._uiController.CreateShowLocationTask();

                        this.ExecuteChildTask(showLocationTask, this.OnReturnToMainLocation);
                    }
                    else
                    {
                        // Уже на карте
                        this.Succeed();
                    }
                }
            }
            else
            {
                this.FailWith(GameErrorCode.SHOW_START_LEVEL_WINDOW_FAILED, "Show start level window failed.",
                              Lang.gameErrorShowStartLevelWindowFailedMsg, res.error);
            }

        }

        /// <summary>
        /// The trigger storage and play params from Setup are passed on unchanged.
        /// </summary>
        private void StartGame()
        {
            var startGameTask = this._gameTaskFactory.CreateStartGame(
                this._gameParams, this._triggerStorage, this._playLevelParams);

            this.ExecuteChildTask(startGameTask, this.OnStartGameTaskCompleted);
        }

        private void OnStartGameTaskCompleted(ITaskResult<ITask<IGameplay>, IGameplay> res)
        {
            if (!this.isWorkingPhase)
            {
                return;
            }

            if (res.error == null)
            {
                // Only this path succeeds with an IGameplay result; the other successful endings
                // call Succeed without data.
                this.Succeed(res.data);
            }
            else
            {
                this.FailWith(GameErrorCode.START_GAME_FAILED, "Game start failed.",
                              Lang.gameErrorGameStartFailedMsg, res.error);
            }
        }

        private void OnReturnToMainLocation(ITaskResult<ITask<object>, object> res)
        {
            if (!this.isWorkingPhase)
            {
                return;
            }

            if (res.error == null)
            {
                this.Succeed();
            }
            else
            {
                this.FailWith(GameErrorCode.SHOW_LOCATION_FAILED, "Show location failed.",
                              Lang.gameErrorShowLocationFailedMsg, res.error);
            }
        }

        #endregion

        /// <summary>
        /// Any state other than the two replay states, such as Normal, falls through to
        /// StartLevelWindowState.Normal.
        /// </summary>
        private StartLevelWindowState GetStartLevelWindowStateByPreGameParams(IPreGameParams p)
        {
            var state = StartLevelWindowState.Normal;

            switch (p.state)
            {
                case StartGameState.Replay:
                    state = StartLevelWindowState.Replay;
                    break;

                case StartGameState.ReplayWithUnlimLives:
                    state = StartLevelWindowState.ReplayWithUnlimLives;
                    break;
            }

            return state;
        }

        private bool IsLivesEnough()
        {
            var lives = this._player.lives;

            return lives != null && (lives.count > 0 || lives.isUnlimited);
        }

        private int GetLevelIndex()
        {
            return this._player.level + 1;
        }
    }
}
