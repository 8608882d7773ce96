/*
 * Starts an action of an investigation mission in three steps. It checks that the player can pay
 * the action's star cost, stamps the action's start time on the active mission, then deducts the
 * stars and logs the start. DoAddLoad registers loads of the player and the current investigation,
 * and DoExecuteMethod reads their values. DoExecuteMethod saves the mission and passes control to
 * OnSaveInvestigationData. Only when that save succeeds does WriteOffPlayerStarsAndComplete lower
 * the stars and save them together with an ActionStarted log entry.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.Sherlock.Game.Model.Player;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Service.SQLite.Impl;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game
{
	public class SQLiteDoActionTask :
		SQLiteInvestigationServiceMethodTask<IInvestigationLogEntry>
	{
		private int _missionNum;
		private int _actionIndex;
		private int _actionCost;

		private LoadedData<CurrentInvestigationData> _investigationData;
		private ISQLiteCommonTaskFactory _sqLiteCommonTaskFactory;
		private LoadedData<PlayerData> _playerData;
		private ITimeManager _timeManager;
		private ICommonTaskFactory _commonTaskFactory;

		public SQLiteDoActionTask(
			[NotNull] ISQLiteController controller,
			[NotNull] ITimeManager timeManager,
			[NotNull] ISQLiteTableTaskFactory tableTaskFactory,
			[NotNull] ISQLiteCommonTaskFactory sqLiteCommonTaskFactory,
			[NotNull] ICommonTaskFactory commonTaskFactory) : base(controller, tableTaskFactory)
		{
			if (timeManager == null)
				throw new ArgumentNullException("timeManager");
			if (sqLiteCommonTaskFactory == null)
				throw new ArgumentNullException("sqLiteCommonTaskFactory");
			if (commonTaskFactory == null)
				throw new ArgumentNullException("commonTaskFactory");

			_sqLiteCommonTaskFactory = sqLiteCommonTaskFactory;
			_commonTaskFactory = commonTaskFactory;
			_timeManager = timeManager;
		}

		public void Setup(int missionNum, int actionIndex, int actionCost)
		{
			_missionNum = missionNum;
			_actionIndex = actionIndex;
			_actionCost = actionCost;

			SetupComplete();
		}

		protected override void DoAddLoad()
		{
			_playerData = AddLoadDataTask<PlayerData>(_sqLiteCommonTaskFactory.CreateGetPlayer());
			_investigationData = AddLoadDataTask<CurrentInvestigationData>(tableTaskFactory.CreateLoadInvestigationData(false));
		}

		protected override void DoExecuteMethod()
		{
			var activeMissions = _investigationData.value.activeMissions;
			var currentMission = _missionNum;
			var currentAction = _actionIndex;
			var player = _playerData.value;

			// Stars are checked before any write. For example, 3 stars with a cost of 5 fails
			// here, while 5 stars with a cost of 5 passes and leaves 0 after the write-off.
			if (player.stars < _actionCost)
			{
				FailWith(SQLiteServiceErrorCode.NotEnoughStars,
					"The user does not have any stars to write-off. Mission " + currentMission + ", action "
					+ currentAction + ", cost: " + _actionCost + ". Current stars: " + player.stars,
					Lang.serviceErrorNotEnoughStarsMsg);
				return;
			}

			if (activeMissions != null && activeMissions.Count > 0)
			{
				var count = activeMissions.Count;
				for (var i = 0; i < count; i++)
				{
					var mission = activeMissions[i];
					if (mission.num == currentMission)
					{
						// An existing mission can only start the action it is currently on; its
						// actionStarted is stamped with the current time before saving.
						if (mission.currentAction == currentAction)
						{
							mission.actionStarted = _timeManager.currentTime;

							ExecuteChildTask(tableTaskFactory.CreateSaveActiveMission(mission), OnSaveInvestigationData);
						}
						else
						{
							FailWith(SQLiteServiceErrorCode.ActionDoesNotMatch, "The current action doesn't match in active mission.",
								Lang.serviceErrorActionDoesNotMatchMsg);
						}
						return;
					}
				}
				// A mission missing from a non-empty list may only be started at action 0. Mission
				// 4 at action 2 fails here, while at action 0 it falls through to create a new
				// entry.
				if (currentAction > 0)
				{
					FailWith(SQLiteServiceErrorCode.CurrentMissionIsEmpty, "The current mission not found in active missions.",
						Lang.serviceErrorCurrentMissionIsEmptyMsg);
					return;
				}
			}

            // Create new one
            var newMissionData = new ActiveMissionData()
            {
                num = (ushort)currentMission,
                currentAction = (ushort)currentAction,
                actionStarted = _timeManager.currentTime
            };
			// This point is also reached when activeMissions is null or empty. In that case no
			// action index check is done, and the new mission starts at whatever index was given.
			ExecuteChildTask(tableTaskFactory.CreateSaveActiveMission(newMissionData), OnSaveInvestigationData);
		}

		private void OnSaveInvestigationData(ITaskResult<ITask<object>, object> taskResult)
		{
			if (!isWorkingPhase)
				return;

			if (taskResult.error == null)
			{
				// Stars are lowered only after the mission save succeeds, so a failed save costs
				// the player nothing.
				WriteOffPlayerStarsAndComplete();
			}
			else
			{
				FailWith(SQLiteServiceErrorCode.SaveDataFailed, "Save investigation data failed",
					Lang.serviceErrorSaveDataFailedMsg);
			}
		}

		private void WriteOffPlayerStarsAndComplete()
		{
			var player = _playerData.value;

			// This changes the loaded player in memory; the sequence below persists it.
			player.stars -= _actionCost;

			var logData = new InvestigationLogEntryData()
			{
				logEntryType = InvestigationLogEntryType.ActionStarted, 
				mission = (ushort)_missionNum, 
				actionIndex = (ushort)_actionIndex, 
				entryDate = _timeManager.currentTime
			};

			// The sequence runs two saves in order: first the player's stars parameter, then the
			// log entry. logData is passed as the data to complete with.
			var sequence = _commonTaskFactory.CreateSequence<object>();

			// Parameters:
			var saveParamsTask = CreateSavePlayerParams(tableTaskFactory, player, "stars");
			sequence.Add(saveParamsTask);

			// Log data:
			var saveLogDataTask = tableTaskFactory.CreateSaveInvestigationLogData(logData);
			sequence.Add(saveLogDataTask);

			ExecuteSaveChildTaskAndComplete(sequence, "Save in DoAction failed", logData, null);
		}

		protected override void DoInterrupt()
		{
		}

		protected override void DoManagedDispose()
		{
			_commonTaskFactory = null;
			_timeManager = null;
			_playerData = null;
			_sqLiteCommonTaskFactory = null;
			_investigationData = null;
		}
	}
}
