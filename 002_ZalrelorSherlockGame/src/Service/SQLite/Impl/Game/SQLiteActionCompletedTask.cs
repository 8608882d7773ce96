/*
 * Completes one action of an active mission in the locally stored investigation and records the
 * completion in the investigation log. Setup stores the mission number, the action index and the
 * completion flag, and DoAddLoad registers a load of the current investigation whose value
 * DoExecuteMethod then reads. DoExecuteMethod does one of two things with the matching mission: it
 * removes it and appends its number to the completed list, or it advances its current action. It
 * collects the needed saves into one sequence and hands the result to OnSaveInvestigationData,
 * which writes an ActionCompleted log entry only after that sequence succeeds.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game
{
	public class SQLiteActionCompletedTask : SQLiteInvestigationServiceMethodTask<IInvestigationLogEntry>
	{
		private int _missionNum;
		private int _actionIndex;
		/// <summary>
		/// When true, the mission is moved to the completed list instead of being advanced, and its
		/// current action is then not compared with the action index.
		/// </summary>
		private bool _missionCompleted;
		private LoadedData<CurrentInvestigationData> _investigationData;
		private ICommonTaskFactory _commonTaskFactory;
		private ITimeManager _timeManager;

		public SQLiteActionCompletedTask(
			[NotNull] ISQLiteController controller,
			[NotNull] ITimeManager timeManager,
			[NotNull] ISQLiteTableTaskFactory tableTaskFactory,
			[NotNull] ICommonTaskFactory commonTaskFactory) : base(controller, tableTaskFactory)
		{
			if (timeManager == null)
				throw new ArgumentNullException("timeManager");
			if (commonTaskFactory == null)
				throw new ArgumentNullException("commonTaskFactory");

			_commonTaskFactory = commonTaskFactory;
			_timeManager = timeManager;
		}

		public void Setup(int missionNum, int actionIndex, bool missionCompleted)
		{
			_missionNum = missionNum;
			_actionIndex = actionIndex;
			_missionCompleted = missionCompleted;

			SetupComplete();
		}

		protected override void DoAddLoad()
		{
			_investigationData = AddLoadDataTask<CurrentInvestigationData>(tableTaskFactory.CreateLoadInvestigationData(false));
		}

		protected override void DoExecuteMethod()
		{
			var currentMissionNum = _missionNum;
			var currentActionIndex = _actionIndex;
			var currentMissionCompleted = _missionCompleted;

			var investigation = _investigationData.value;
			var activeMissions = investigation.activeMissions;

			if (activeMissions != null)
			{
				// The sequence is created up front and filled while the matching mission is
				// handled; on the mismatch path it is disposed because it is never run.
				var sequence = _commonTaskFactory.CreateSequence<object>();

				var count = activeMissions.Count;
				// This list stays empty unless the mission was completed, so investigation entries
				// are saved only in that case.
				var entries = new List<InvestigationEntryData>();
				for (var i = 0; i < count; i++)
				{
					var mission = activeMissions[i];
					if (mission.num == currentMissionNum)
					{
						// Removing from the list inside the loop does no harm because the method
						// returns right after handling the matching mission.
						if (currentMissionCompleted)
						{
							// If mission completed, remove it from actives
							activeMissions.Remove(mission);

							// And add to completed:
							investigation.completedMissions = investigation.completedMissions.Concat(currentMissionNum);
							entries.Add(investigation.GetKeyValue("completedMissions"));

							var removeMissionTask = tableTaskFactory.CreateRemoveActiveMission(mission);
							sequence.Add(removeMissionTask);
						}
						else
						{
							// Only the action the mission is currently on can be completed. With
							// currentAction 2, an action index of 2 advances it to 3 and clears
							// its start times and speed-up flag, while an index of 1 fails with
							// ActionDoesNotMatch.
							if (mission.currentAction == currentActionIndex)
							{
								// Update active mission 
								mission.currentAction++;
								mission.actionStarted = default(DateTime);
								mission.timerStarted = default(DateTime);
								mission.speedUp = false;
								var saveMissionTask = tableTaskFactory.CreateSaveActiveMission(mission);
								sequence.Add(saveMissionTask);
							}
							else
							{
								FailWith(SQLiteServiceErrorCode.ActionDoesNotMatch,
									"The action can not be completed because it's not current.",
									Lang.serviceErrorActionDoesNotMatchMsg);
								sequence.Dispose();
								return;
							}
						}

						if (entries.Count > 0)
						{
							var saveInvestigationTask = tableTaskFactory.CreateSaveInvestigationEntries(entries);
							sequence.Add(saveInvestigationTask);
						}

						// The sequence runs in this order: first it removes or saves the mission,
						// then it saves the completed-missions entry when there is one.
						ExecuteChildTask(sequence, OnSaveInvestigationData);
						return;
					}
				}

				// This is reached only when no active mission has the given number.
				FailWith(SQLiteServiceErrorCode.ActiveMissionIsEmpty, 
					"The action can not be completed because the active mission not found.",
					Lang.serviceErrorActiveMissionIsEmptyMsg);
			}
			else
			{
				FailWith(SQLiteServiceErrorCode.ActiveMissionIsEmpty, 
					"The action can't be completed because the active missions is null.",
					Lang.serviceErrorActiveMissionIsEmptyMsg);
			}
		}

		private void OnSaveInvestigationData(ITaskResult<ITask<object>, object> taskResult)
		{
			// Results that arrive after the task has left its working phase are ignored.
			if (!isWorkingPhase)
				return;

			if (taskResult.error == null)
			{
				// The log entry is built only after the mission changes are saved, so a failed
				// save leaves no ActionCompleted entry.
				var data = new InvestigationLogEntryData()
				{
					logEntryType = InvestigationLogEntryType.ActionCompleted, 
					mission = (ushort)_missionNum, 
					actionIndex = (ushort)_actionIndex, 
					entryDate = _timeManager.currentTime
				};
				ExecuteChildTaskAndComplete(
					tableTaskFactory.CreateSaveInvestigationLogData(data), 
					SQLiteServiceErrorCode.TaskFailed,
					"Save action log data failed",
					Lang.serviceErrorSaveActionLogFailedMsg,
					data);
			}
			else
			{
				FailWith(SQLiteServiceErrorCode.SaveDataFailed, 
					"Save active mission and investigation on action complete failed.",
					Lang.serviceErrorSaveDataFailedMsg);
			}
		}

		protected override void DoInterrupt()
		{
		}

		protected override void DoManagedDispose()
		{
			_commonTaskFactory = null;
			_timeManager = null;
		}
	}
}
