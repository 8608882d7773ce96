/*
 * Produces the player's PlayerData from cached key-value records if there are any, and otherwise
 * from a child table load whose result is written back to that cache. Both paths end in
 * PlayerDataLoaded. A player with no created date is returned untouched. An existing profile gets
 * lives restored for the time that has passed, and when RestoreLives reports a change, a child
 * task saves the lives, livesRestore and infLives params before the task succeeds. Both callbacks
 * ignore their result once the task has left its working phase.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Service.SQLite.Core;
using Zalrelor.Sherlock.Game.Service.SQLite.Data;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;


namespace Zalrelor.Sherlock.Game.Service.SQLite.GetInfo
{
	public class SQLiteGetPlayerTask : SQLiteServiceTask<PlayerData>
	{
		[NotNull] private IOptionsController   _optionsController;
		[NotNull] private ITimeManager      _timeManager;
		[NotNull] private ISQLiteTableTaskFactory _tableTaskFactory;

		/// <summary>
		/// Keeps the loaded data while the save child task runs, so that OnSavePlayerParams can
		/// succeed with it.
		/// </summary>
		private PlayerData _playerData;

		public SQLiteGetPlayerTask([NotNull] ISQLiteController controller,
			[NotNull] IOptionsController optionsController,
			[NotNull] ITimeManager timeManager,
			[NotNull] ISQLiteTableTaskFactory tableTaskFactory) : base(controller)
		{
			if (optionsController == null)
			{
				throw new ArgumentNullException(nameof(optionsController));
			}

			if (timeManager == null)
			{
				throw new ArgumentNullException(nameof(timeManager));
			}

			if (tableTaskFactory == null)
			{
				throw new ArgumentNullException(nameof(tableTaskFactory));
			}

			_optionsController   = optionsController;
			_timeManager         = timeManager;
			_tableTaskFactory    = tableTaskFactory;
		}

		protected override void DoExecute()
		{
			var cache = GetCache();
			if (cache.userParams != null)
			{
				var data = new PlayerData();
				data.RestoreDataByKeyValueRecords(cache.userParams);
				PlayerDataLoaded(data);
			}
			else
			{
				// A null userParams means the cache was never filled. OnLoadPlayerData fills it,
				// so a later run can skip the table.
				ExecuteChildTask(_tableTaskFactory.CreateLoadPlayerData(), OnLoadPlayerData);
			}
		}

		protected override void DoInterrupt()
		{
		}

		protected override void DoManagedDispose()
		{
			_optionsController   = null;
			_timeManager         = null;
			_tableTaskFactory    = null;
			_playerData          = null;
		}

		private void OnLoadPlayerData(ITaskResult<ITask<PlayerData>, PlayerData> res)
		{
			if (isWorkingPhase)
			{
				if (res.error != null)
				{
					FailWith(
						ServerServiceErrorCodes.loadDataError,
						"Load player data",
						Lang.serviceErrorLoadDataFailedMsg,
						res.error);
				}
				else
				{
					GetCache().userParams = res.data.GetKeyValueRecords();
					PlayerDataLoaded(res.data);
				}
			}
		}

		private void PlayerDataLoaded(PlayerData playerData)
		{
			_playerData = playerData;
			// A default created date marks a player with no profile yet; such data is returned
			// without touching lives.
			if (playerData.created.IsDefault())
			{
				Succeed(playerData);
			}
			else
			{
				if (RestoreLives(playerData))
				{
					ExecuteChildTask(
						CreateSavePlayerParams(_tableTaskFactory, playerData, nameof(playerData.lives), 
							nameof(playerData.livesRestore), nameof(playerData.infLives)),
						OnSavePlayerParams
					);
				}
				else
				{
					Succeed(playerData);
				}
			}
		}

		/// <summary>
		/// Попытка восстановить жизни.
		/// </summary>
		private bool RestoreLives(PlayerData playerData)
		{
			var options = _optionsController.options;
			var currentDate = _timeManager.currentTime;
			var lives = playerData.lives;
			// Infinite lives count only while infLives is still ahead of now. Otherwise
			// default(DateTime), the minimum value, lets the check below pass.
			var infDate = playerData.infLives > currentDate ? playerData.infLives : default(DateTime);
			var maxLifes = options.livesMax;

			// The method returns true even when no life is due yet, so any player below livesMax
			// triggers a save.
			if (infDate < currentDate && maxLifes > lives)
			{
				var livesRestore = playerData.livesRestore;
				if (livesRestore.IsDefault())
				{
					ULog.Warn("Trying to restore lives while livesRestore is undefined");
					livesRestore = currentDate;
				}

				var secondsPerLife = options.lifeTimeRestoreSeconds;
				var addLives = 0;
				// livesRestore holds the time the next life is due. Example with livesMax 5, 1800
				// seconds per life, 2 lives and livesRestore ten minutes ago: one life is added
				// and livesRestore moves to twenty minutes ahead, ending with 3 lives. When
				// livesMax is reached the loop breaks before advancing, which leaves livesRestore
				// at the last due time.
				while (livesRestore <= currentDate)
				{
					addLives++;
					if (maxLifes <= lives + addLives)
					{
						break;
					}
					
					livesRestore = livesRestore.AddSeconds(secondsPerLife);
				}

				playerData.lives        += addLives;
				playerData.livesRestore =  livesRestore;

				return true;
			}

			return false;
		}

		private void OnSavePlayerParams(ITaskResult<ITask<object>, object> res)
		{
			if (isWorkingPhase)
			{
				if (res.error != null)
				{
					FailWith(
						ServerServiceErrorCodes.saveError,
						"Can't save player lives data after restore",
						Lang.serviceErrorSaveDataFailedMsg,
						res.error);
				}
				else
				{
					Succeed(_playerData);
				}
			}
		}
	}
}
