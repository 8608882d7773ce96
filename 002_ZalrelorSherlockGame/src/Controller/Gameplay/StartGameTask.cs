/*
 * Starts a game session and completes with the new gameplay. DoExecute shows a preloader and asks
 * the game service to start a game for the params. The reply builds a Game from the returned id
 * and records the level start in analytics. Then the game screen is shown, the gameplay is
 * created, its assets are prepared, and the task succeeds. Each step starts from the callback of
 * the one before. Each failure ends the task through FailWith with its own error code and a
 * localized message. OnComplete hides the preloader whether the task succeeds or fails, and Setup
 * must be called before Execute.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	public class StartGameTask : GameTaskBase<IGameplay>
	{
		#region Fields
		/// <summary>
		/// Null until Setup and after dispose; the callbacks use it without checks and rely on the
		/// isWorkingPhase guard.
		/// </summary>
		[CanBeNull] private IGameParams                   _gameParams;
		/// <summary>
		/// Set only when the server reply carries data; it is later passed to CreateGameplay.
		/// </summary>
		[CanBeNull] private IGame                         _game;
		private             IGameService                  _gameService;
		private             IGameFactory                  _gameFactory;
		private             IGameController                _gameController;
		private             IUIController                 _uiController;
		private             IGameTaskFactory              _gameTaskFactory;
		private             IGameplayTriggerStorage       _triggerStorage;
		/// <summary>
		/// Defaults to default when Setup is called without it, and goes unchanged to
		/// CreateGameplay.
		/// </summary>
		private			    PlayLevelParams               _playLevelParams;
		#endregion

		/// <summary>
		/// Each dependency is required and throws ArgumentNullException when null.
		/// </summary>
		public                                    StartGameTask([NotNull] IGameController        gameController,
		                                                        [NotNull] IUIController          uiController,
		                                                        [NotNull] IGameTaskFactory       gameTaskFactory,
		                                                        [NotNull] IGameFactory           gameFactory,
		                                                        [NotNull] IGameService        gameService)
		{
			_gameFactory     = gameFactory     ?? throw new ArgumentNullException("gameFactory");
			_gameService     = gameService     ?? throw new ArgumentNullException("gameService");
			_gameController  = gameController  ?? throw new ArgumentNullException("gameController");
			_uiController    = uiController    ?? throw new ArgumentNullException("uiController");
			_gameTaskFactory = gameTaskFactory ?? throw new ArgumentNullException("gameTaskFactory");
		}

		/// <summary>
		/// The trigger storage may be null and is passed to CreateGameplay as given.
		/// </summary>
		public                          void                                Setup([NotNull]            IGameParams          gameParams,
		                                                                          [CanBeNull]          IGameplayTriggerStorage
		                                                                                               triggerStorage,
		                                                                          PlayLevelParams playLevelParams = default)
		{
			_gameParams       = gameParams    ?? throw new ArgumentNullException("gameParams");
			_triggerStorage   = triggerStorage;
			_playLevelParams  = playLevelParams;
			
			SetupComplete();
		}

		#region GameTaskBase
		protected override       void                                DoExecute()
		{
			// Fails the task when Setup has not been called.
			if (!CheckIsSetupCompletedOrFail())
				return;

			// Request *start game* to server. 
			_uiController.ShowGamePreloader(this, "Wait for starting game");
#pragma warning disable CS8631 // Несоответствие ограничений для типа в параметре с подстановкой типов для метода или местоположения (https://github.com/dotnet/csharplang/issues/6111)
			// The reply arrives in OnStartGameCompleted.
			_gameService.StartGame(_gameParams, OnStartGameCompleted);
#pragma warning restore CS8631 // Несоответствие ограничений для типа в параметре с подстановкой типов для метода или местоположения (https://github.com/dotnet/csharplang/issues/6111)
		}
		#endregion

		#region Callback
		private void OnStartGameCompleted(IResult<PlayerGameData> r)
		{
			// Replies that arrive after interruption or completion are ignored; no further step
			// starts.
			if (!isWorkingPhase)
				return;

			// There are three outcomes. A request error fails the task with that error attached.
			// Null data fails with the empty-data message. Otherwise a Game is built from the id,
			// and an exception from that fails the task with the exception message.
			if (r.error == null)
			{
				if (r.data != null)
				{
					try
					{
						_game = new Model.Gameplay.Game(r.data.id);
					}
					catch (Exception e)
					{
						FailWith(GameErrorCode.START_GAME_REQUEST_FAILED, "Unhandled error:\n " + e.Message,
						         Lang.gameErrorStartGameRequestFailedMsg);
						return;
					}
				}
				else
				{
					FailWith(GameErrorCode.START_GAME_REQUEST_FAILED, "Request data is empty.",
							 Lang.gameErrorStartGameRequestFailedDataIsEmptyMsg);
					return;
				}

				// Reported only after the Game is built, and before the screen is shown.
				Analytics.SAnalytics.progression.LevelStart(_gameParams.levelNum, _gameParams.selectedBoosters);

				// Received gameInfo, try show game view and wait animation complete.
				ShowGameScreen();
			}
			else
			{
				FailWith(GameErrorCode.START_GAME_REQUEST_FAILED, "StartGame request failed",
				         Lang.gameErrorStartGameRequestFailedMsg, r.error);
			}
		}

		private void OnShowGameTaskCompleted(ITaskResult<ITask<object>, object> r)
		{
			if (!isWorkingPhase)
				return;

			if (r.error == null)
			{
				// Ok game screen showed, create gameplay.
				// Gameplay requires initialized *gameScreen*.
				predefinedResult = _gameFactory.CreateGameplay(_gameParams, _game, _triggerStorage, _playLevelParams);
			   
				// Prepare assets.
				ExecuteChildTask(_gameTaskFactory.CreatePrepareGameplayAssets(_gameParams),
				                 OnPrepareGameplayAssetsCompleted);
			}
			else
				FailWith(GameErrorCode.SHOW_GAME_SCREEN_FAILED, "Failed to show game screen",
				         Lang.gameErrorShowGameScreenFailedMsg, r.error);
		}

		private void OnPrepareGameplayAssetsCompleted(ITaskResult<ITask<object>, object> taskResult)
		{
			if (!isWorkingPhase)
				return;

			if (taskResult.error == null)
			{
				// Success, start game.
				Succeed();
			}
			else
			{
				FailWith(GameErrorCode.PREPARE_ASSETS_FAILED, "Failed to prepare game assets",
						 Lang.gameErrorPrepareAssetsFailed, taskResult.error);
			}
		}
		#endregion

		/// <summary>
		/// Nothing extra is cancelled here; the pending callbacks return early because
		/// isWorkingPhase turns false.
		/// </summary>
		protected override void DoInterrupt()
		{
		}

		protected override void OnComplete()
		{
			base.OnComplete();
			
			// The same owner is passed here as to ShowGamePreloader in DoExecute.
			_uiController.HideGamePreloader(this, "Start game completed");			
		}

		#region DoManagedDispose
		protected override void DoManagedDispose()
		{
			_gameParams      = null;
			_gameFactory     = null;
			_gameService     = null;
			_uiController    = null;
			_gameController  = null;
			_gameTaskFactory = null;
			_triggerStorage  = null;
			_playLevelParams = default;
		}
		#endregion

		#region Game screen
		/// <summary>
		/// Only InvalidOperationException from creating the show task is caught. It is logged and
		/// fails the task with SCENE_VIEW_NOT_FOUND. Any other exception passes to the caller.
		/// </summary>
		private void ShowGameScreen()
		{
			ITask      <object>     task;

			try
			{
				task = _gameTaskFactory.CreateShowGame(Asset.GameBackground(), _gameParams);
			}
			catch (InvalidOperationException e)
			{
				var errorDescription      = LogUtil.CreateMessage("Show game failed", nameof(StartGameTask), nameof(ShowGameScreen));
				ULog.Error($"{errorDescription}, {e}");
				FailWithException(GameErrorCode.SCENE_VIEW_NOT_FOUND, errorDescription, Lang.gameErrorSceneViewNotFoundFailedMsg, e);
				return;
			}

			ExecuteChildTask(task, OnShowGameTaskCompleted);
		}
		#endregion
	}
}
