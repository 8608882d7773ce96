/*
 * Authenticates the local player by loading the player, inventory, games with reason None and
 * completed tutorials, then builds an AuthResponseData from them. DoAddLoad registers the four
 * loads, and DoExecuteMethod reads their values and takes one of three paths. A player with no
 * created date gets a new profile, saved in full, and is flagged as a new user. An existing player
 * with loaded games has them closed through a child sequence and is answered from
 * OnFinishLevelComplete. An existing player with no loaded games gets only lastVisit saved. The
 * LoadedData fields share the loaded objects, so changes child tasks make to them show in the
 * response.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;
using Zalrelor.Sherlock.Game.Model.Response.Auth;
using Zalrelor.Sherlock.Game.Service.SQLite.Core;
using Zalrelor.Sherlock.Game.Service.SQLite.PlayerGame;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;


namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Auth
{
	public class SQLiteAuthTask : SQLiteServiceMethodTask<AuthResponseData>
	{
		[NotNull] private IOptionsController         _optionsController;
		[NotNull] private ITimeManager               _timeManager;
		[NotNull] private ISQLiteCommonTaskFactory   _sqLiteCommonTaskFactory;
		[NotNull] private ISQLitePlayerGameTaskFactory _playerGameTaskFactory;
		[NotNull] private ICommonTaskFactory         _commonTaskFactory;

		/// <summary>
		/// Each holds the value of a load registered in DoAddLoad; _playerData.value is reassigned
		/// when a new profile is created.
		/// </summary>
		private LoadedData<PlayerData>                _playerData;
		private LoadedData<IList<InventoryItemData>>  _inventoryData;
		private LoadedData<IList<PlayerGameData>>     _listGameData;
		private LoadedData<IList<TutorialCompleteData>> _tutorialData;

		public SQLiteAuthTask([NotNull] ISQLiteController controller,
			[NotNull] IOptionsController optionsController,
			[NotNull] ITimeManager timeManager,
			[NotNull] ISQLiteTableTaskFactory tableTaskFactory,
			[NotNull] ISQLiteCommonTaskFactory sqLiteCommonTaskFactory,
			[NotNull] ISQLitePlayerGameTaskFactory playerGameTaskFactory,
			[NotNull] ICommonTaskFactory commonTaskFactory) : base(controller, tableTaskFactory)
		{
			if (optionsController == null)
			{
				throw new ArgumentNullException(nameof(optionsController));
			}

			if (timeManager == null)
			{
				throw new ArgumentNullException(nameof(timeManager));
			}
			
			if (sqLiteCommonTaskFactory == null)
			{
				throw new ArgumentNullException(nameof(sqLiteCommonTaskFactory));
			}
			
			if (playerGameTaskFactory == null)
			{
				throw new ArgumentNullException(nameof(playerGameTaskFactory));
			}

			if (commonTaskFactory == null)
			{
				throw new ArgumentNullException(nameof(commonTaskFactory));
			}

			_optionsController      = optionsController;
			_timeManager            = timeManager;
			_sqLiteCommonTaskFactory = sqLiteCommonTaskFactory;
			_playerGameTaskFactory  = playerGameTaskFactory;
			_commonTaskFactory      = commonTaskFactory;
		}

		/// <summary>
		/// Takes no input; it only signals the base class that setup is complete.
		/// </summary>
		public void Setup()
		{
			SetupComplete();
		}

		protected override void DoAddLoad()
		{ 
			_playerData = AddLoadDataTask(_sqLiteCommonTaskFactory.CreateGetPlayer());
			_inventoryData = AddLoadDataTask(tableTaskFactory.CreateLoadInventoryItemDataList());
			_listGameData = AddLoadDataTask(tableTaskFactory
				.CreateLoadPlayerGameDataWithReason(FinishGameReason.None));
			_tutorialData = AddLoadDataTask(tableTaskFactory.CreateLoadCompleteTutorialDataList());
		}

		protected override void DoExecuteMethod()
		{
			var playerData = _playerData.value;
			if (playerData.created.IsDefault())
			{
				_playerData.value =  playerData = CreateProfile(playerData);
				SaveAndSuccessWithPlayer(
					tableTaskFactory.CreateSavePlayerData(playerData),
					CreateResponse(playerData, _inventoryData.value, _tutorialData.value, true)
				);
			}
			else
			{
				// CheckLevelAbandon returns false once it has started closing games, and its
				// callback then completes the task. So lastVisit is saved only when no games were
				// loaded.
				if (CheckLevelAbandon())
				{
					playerData.lastVisit = _timeManager.currentTime;
					SaveAndSuccessWithPlayer(
						CreateSavePlayerParams(tableTaskFactory, playerData, nameof(playerData.lastVisit)),
						CreateResponse(playerData, _inventoryData.value, _tutorialData.value)
					);
				}
			}
		}

		protected override void DoInterrupt()
		{
		}

		protected override void DoManagedDispose()
		{
			_optionsController      = null;
			_sqLiteCommonTaskFactory = null;
			_timeManager            = null;
			_playerGameTaskFactory  = null;
			_listGameData           = null;
			_commonTaskFactory      = null;
			_tutorialData 			= null;
		}

		private void SaveAndSuccessWithPlayer(ITask<object> task, AuthResponseData responseData)
		{
			ExecuteChildTaskAndComplete(task, ServerServiceErrorCodes.saveError,
				"An error occurred while saving the player data.",
				Lang.serviceErrorSaveDataFailedMsg, responseData);
		}

		private AuthResponseData CreateResponse(
			PlayerData playerData, 
			IList<InventoryItemData> inventoryItemDataList, 
			IList<TutorialCompleteData> tutorialCompleteList, 
			bool isNewUser = false
			)
			=> new AuthResponseData
			{
				player     = playerData,
				inventory  = inventoryItemDataList,
				tutorial   = tutorialCompleteList,
				isNewUser  = isNewUser
			};

		/// <summary>
		/// Создание игрового профиля.
		/// </summary>
		[NotNull]
		private PlayerData CreateProfile(PlayerData playerData)
		{
			// Fills the passed object in place and returns it, so the loaded instance and the
			// returned one are the same object.
			var options = _optionsController.options;

			playerData.cash      = options.startCash;
			playerData.lives     = options.livesMax;
			playerData.created   = _timeManager.currentTime;
			playerData.lastVisit = playerData.created;

			return playerData;
		}

		private bool CheckLevelAbandon()
		{
			// A null or empty list means there is nothing to close, and the caller saves lastVisit
			// instead.
			if (_listGameData.value != null && _listGameData.value.Count > 0)
			{
				var games = _listGameData.value;
				var count = games.Count;
				var lastGame = games[count - 1];

				var finishedGames = new List<PlayerGameData>();
				// Every game except the last is closed as CloseApp, with moves and goals reset to
				// zero; the last game goes to the fail-finish task below instead. With three
				// games, games 0 and 1 are saved as a list and game 2 is finished with fail.
				for (var i = 0; i < count - 1; i ++)
				{
					var game = games[i];
					game.moves = 0;
					game.reason = FinishGameReason.CloseApp;
					game.goals = 0;

					finishedGames.Add(game);
				}

				// If there is a list save, it runs before the finish task in one sequence, and a
				// single callback receives the sequence's result.
				var tasks = _commonTaskFactory.CreateSequence<object>();
				
				if (finishedGames.Count > 0)
				{
					var task = _tableTaskFactory.CreateSaveListPlayerGameData(finishedGames);
					tasks.Add(task);
				}
				
			
				Trace("Auto finish game on auth");
				// The finish task receives the loaded player and inventory, so changes it makes to
				// them appear in the response built afterwards. The game keeps the goals and moves
				// it has stored.
				var finishTask = _playerGameTaskFactory.CreateFinishGameLevelWithFail(lastGame,
					_playerData.value, _inventoryData.value,FinishGameReason.CloseApp, lastGame.goals, lastGame.moves);
				tasks.Add(finishTask);

				ExecuteChildTask(tasks, OnFinishLevelComplete);
				
				// False tells DoExecuteMethod not to save lastVisit, since completion now comes
				// from OnFinishLevelComplete.
				return false;
			}

			return true;
		}

		private void OnFinishLevelComplete(ITaskResult<ITask<object>, object> finishResult)
		{
			if (!isWorkingPhase)
			{
				return;
			}

			if (finishResult.error == null)
			{
				Succeed(CreateResponse(_playerData.value, _inventoryData.value, _tutorialData.value));
			}
			else
			{
				// On error, completion is passed to CompleteByChild with the child's result, and
				// no response is built.
				CompleteByChild(finishResult);
			}
		}
	}
}
