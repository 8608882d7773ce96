/*
 * Finishes a played game level. It loads the player, the game with the given id and the inventory,
 * rejects missing or already finished games, and runs a finish sequence chosen by the requested
 * reason. The player-game task factory builds that sequence from the loaded data.
 * OnFinishGameLevelCompleted turns the sequence result into a response holding the player's lives
 * and any prizes. The load fields are filled in DoAddLoad and read in DoExecuteMethod.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.Model.Response.Game;
using Zalrelor.Sherlock.Game.Service.SQLite.PlayerGame;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game
{
	public class SQLiteFinishGameTask : SQLiteServiceMethodTask<FinishGameResponseData>
	{
		private int _gameId;
		private int _moves;
		private int _goals;
		private FinishGameReason _reason;
		private int _bonusCoins;

		private ISQLiteCommonTaskFactory _sqLiteCommonTaskFactory;
		private ISQLitePlayerGameTaskFactory _playerGameTaskFactory;
		private LoadedData<PlayerData> _playerData;
		private LoadedData<PlayerGameData> _gameData;
		private LoadedData<IList<InventoryItemData>> _inventoryItems;

		public SQLiteFinishGameTask(
			[NotNull] ISQLiteController controller,
			[NotNull] ISQLiteTableTaskFactory tableTaskFactory,
			[NotNull] ISQLiteCommonTaskFactory sqLiteCommonTaskFactory,
			[NotNull] ISQLitePlayerGameTaskFactory playerGameTaskFactory) : base(controller, tableTaskFactory)
		{
			if (sqLiteCommonTaskFactory == null)
				throw new ArgumentNullException("sqLiteCommonTaskFactory");
			if (playerGameTaskFactory == null)
				throw new ArgumentNullException("playerGameTaskFactory");

			_sqLiteCommonTaskFactory = sqLiteCommonTaskFactory;
			_playerGameTaskFactory = playerGameTaskFactory;
		}

		public void Setup(int gameId, int moves, int goals, FinishGameReason reason, int bonusCoins)
		{
			_gameId = gameId;
			_moves = moves;
			_goals = goals;
			_reason = reason;
			_bonusCoins = bonusCoins;

			SetupComplete();
		}

		protected override void DoInterrupt()
		{
		}

		protected override void DoAddLoad()
		{
			_playerData = AddLoadDataTask<PlayerData>(_sqLiteCommonTaskFactory.CreateGetPlayer());
			_gameData = AddLoadDataTask<PlayerGameData>(tableTaskFactory.CreateLoadPlayerGameDataWithId(_gameId));
			// The inventory list is loaded because all three finish paths receive it.
			_inventoryItems = AddLoadDataTask(tableTaskFactory.CreateLoadInventoryItemDataList());
		}

		protected override void DoExecuteMethod()
		{
			var gameData = _gameData.value;
			if (gameData == null)
			{
				FailWith(SQLiteServiceErrorCode.PlayerGameNotFound, "Game with id <" + _gameId + "> is not found",
					Lang.serviceErrorGameNotFoundMsg);
				return;
			}
			// A game whose stored reason is anything but None (not finished) is rejected, so rewards
			// or penalties cannot be applied twice.
			if (gameData.reason != FinishGameReason.None)
			{
				FailWith(SQLiteServiceErrorCode.AlreadyFinished, "Try to finish already finished game.",
					Lang.serviceErrorGameAlreadyFinishedMsg);
				return;
			}

			ITask<object> sequence;
			// Only Complete gets the bonus coins, and NotPlayed is the only path that is given no
			// player data. Every other reason, None included, takes the fail path with the player
			// data.
			if (_reason == FinishGameReason.Complete)
			{
				sequence = _playerGameTaskFactory.CreateFinishGameLevelWithComplete(gameData, _playerData.value,
					_inventoryItems.value, _bonusCoins, _goals, _moves);
			}
			else if (_reason == FinishGameReason.NotPlayed)
			{
				sequence = _playerGameTaskFactory.CreateFinishGameLevelWithCancel(gameData,
					_inventoryItems.value, _reason, _goals, _moves);
			}
			else
			{
				sequence = _playerGameTaskFactory.CreateFinishGameLevelWithFail(gameData,
					_playerData.value, _inventoryItems.value, _reason, _goals, _moves);
			}

			ExecuteChildTask(sequence, OnFinishGameLevelCompleted);
		}

		private void OnFinishGameLevelCompleted(ITaskResult<ITask<object>, object> finishResult)
		{
			if (!isWorkingPhase)
				return;

			if (finishResult.error == null)
			{
				// The as cast gives null prizes when the sequence data is null or not a prize
				// list. Lives are read from the loaded player object, which is the same object the
				// complete and fail sequences were given.
				Succeed(CreateResponse(_playerData.value, finishResult.data as IList<PrizeData>));
			}
			else
			{
				// The child task's error is passed along with the FinishGameTaskFailed code.
				FailWith(SQLiteServiceErrorCode.FinishGameTaskFailed,
					"Finish game task failed", Lang.serviceErrorFinishGameFailedMsg, finishResult.error);
			}
		}

		protected override void DoManagedDispose()
		{
			_sqLiteCommonTaskFactory = null;
			_playerGameTaskFactory = null;
			_inventoryItems = null;
		}

		/// <summary>
		/// The response is built from the player's lives data and the prize list as given, null
		/// included.
		/// </summary>
		private FinishGameResponseData CreateResponse(PlayerData playerData, IList<PrizeData> prizes)
		{
			return new FinishGameResponseData()
			{
				lives = playerData.CreateLivesData(),
				prizes = prizes
			};
		}
	}
}
