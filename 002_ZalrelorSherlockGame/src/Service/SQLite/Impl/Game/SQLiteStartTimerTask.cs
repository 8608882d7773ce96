/*
 * Starts the timer of the current action in an active investigation mission and logs it. Setup
 * stores the mission number and action index, and DoAddLoad registers a load of the current
 * investigation data. DoExecuteMethod then searches the loaded active missions for the requested
 * one. If that mission's current action matches the index and its timer is unset, the mission gets
 * a start time and is saved. OnStartTimer runs after that save and, on success, saves a
 * timer-started log entry. Every other case fails with its own error code.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Error;
using GameError = Zalrelor.UnityCoreLib.Core.Error.Error;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game
{
    public class
        SQLiteStartTimerTask : SQLiteServiceMethodTask<IInvestigationLogEntry>
    {
        /// <summary>
        /// Read twice per request, once to stamp timerStarted and again for the log entry date, so
        /// the two times can differ.
        /// </summary>
        private readonly ITimeManager _timeManager;

        private int _missionNum;
        private int _actionIndex;

        private ICommonTaskFactory _commonTaskFactory;

        /// <summary>
        /// Filled by the load from DoAddLoad and read at the start of DoExecuteMethod.
        /// </summary>
        private LoadedData<CurrentInvestigationData> _investigationData;

        public SQLiteStartTimerTask(
            [NotNull] ISQLiteController controller,
            [NotNull] ISQLiteTableTaskFactory tableTaskFactory,
            [NotNull] ITimeManager timeManager,
            [NotNull] ICommonTaskFactory commonTaskFactory) :
            base(controller, tableTaskFactory)
        {
            if (timeManager == null) throw new ArgumentNullException(nameof(timeManager));
            if (commonTaskFactory == null) throw new ArgumentNullException(nameof(commonTaskFactory));

            _timeManager = timeManager;
            _commonTaskFactory = commonTaskFactory;
        }

        public void Setup(int missionNum, int actionIndex)
        {
            _missionNum = missionNum;
            _actionIndex = actionIndex;

            SetupComplete();
        }

        #region Реализация шаблонных методов

        protected override void DoAddLoad()
        {
            _investigationData = AddLoadDataTask(tableTaskFactory.CreateLoadInvestigationData(false));
        }

        protected override void DoExecuteMethod()
        {
            var data = _investigationData.value;
            var activeMissions = data.activeMissions;

            var missionNum = _missionNum;
            var actionIndex = _actionIndex;

            // A null or empty list fails with activeMissionIsEmpty before any search. That code
            // differs from the one used when a non-empty list lacks the mission.
            if (activeMissions != null && activeMissions.Count > 0)
            {
                var mLen = activeMissions.Count;
                // Linear search in list order. If two missions share a number, only the first one
                // is ever checked.
                for (int i = 0; i < mLen; i++)
                {
                    var activeMission = activeMissions[i];

                    if (activeMission.num == missionNum)
                    {
                        if (activeMission.currentAction == actionIndex)
                        {
                            // A default timerStarted means no timer is running. A timer that is
                            // already set fails with activeMissionTimerAlreadyStarted instead of
                            // restarting.
                            if (activeMission.timerStarted.IsDefault())
                            {
                                StartTimerAndSaveMission(activeMission);
                            }
                            else
                            {
                                FailWith(ServerServiceErrorCodes.activeMissionTimerAlreadyStarted,
                                    "The current action timer already started.",
                                    Controller.Localization.Generated.Lang.serviceErrorActiveMissionTimerAlreadyStartedMsg);
                            }
                        }
                        else
                        {
                            FailWith(ServerServiceErrorCodes.actionWithIndexDoesNotMatchActiveDo,
                                "The current action doesn't match in active mission.",
                                Controller.Localization.Generated.Lang.serviceErrorActionDoesNotMatchMsg);
                        }

                        // Returning after any outcome for the matched mission keeps the not-found
                        // failure below from also running.
                        return;
                    }
                }

                // Reached only when the list has entries but none has the requested num.
                FailWith(ServerServiceErrorCodes.currentMissionIsEmpty,
                    "The current mission not found in active missions.",
                    Controller.Localization.Generated.Lang.serviceErrorCurrentMissionIsEmptyMsg);
            }
            else
            {
                FailWith(ServerServiceErrorCodes.activeMissionIsEmpty,
                    "The active mission not found",
                    Controller.Localization.Generated.Lang.serviceErrorActiveMissionIsEmptyMsg);
            }
        }

        protected override void DoInterrupt()
        {
        }

        #endregion

        protected override void DoManagedDispose()
        {
            // Clears the loaded data and the factory. _timeManager is readonly and stays assigned.
            _investigationData = null;

            _commonTaskFactory = null;
        }

        private void StartTimerAndSaveMission(
            [NotNull] ActiveMissionData activeMission)
        {
            // Changes the loaded mission object in place, so the save below is given the stamped
            // time.
            activeMission.timerStarted = _timeManager.currentTime;

            // The log entry is built only when this save reports back to OnStartTimer without an
            // error, so no log entry is written if saving the mission fails.
            ExecuteChildTask(
                tableTaskFactory.CreateSaveActiveMission(activeMission),
                OnStartTimer);
        }

        private void OnStartTimer(ITaskResult<ITask<object>, object> taskResult)
        {
            // Once the task has left its working phase, the save result is ignored, so a late
            // callback neither saves the log entry nor fails the task.
            if (!isWorkingPhase) return;

            if (taskResult.error == null)
            {
                // This sequence holds only the log save, unlike the speed-up task, because the
                // mission itself was already saved.
                var saveAndCompleteTask = _commonTaskFactory.CreateSequence<object>();

                var logEntryData = new InvestigationLogEntryData
                {
                    logEntryType = InvestigationLogEntryType.TimerStarted,
                    mission = (ushort)_missionNum,
                    actionIndex = (ushort)_actionIndex,
                    entryDate = _timeManager.currentTime
                };
                var saveLogDataTask =
                    tableTaskFactory.CreateSaveInvestigationLogData(
                        logEntryData);
                saveAndCompleteTask.Add(saveLogDataTask, 1);

                ExecuteSaveChildTaskAndComplete(saveAndCompleteTask,
                    "Save data after start timer failed", logEntryData);
            }
            else
            {
                // The error from the mission save is passed along with this failure.
                FailWith(ServerServiceErrorCodes.saveError,
                    "Save active mission on timer start failed.",
                    Controller.Localization.Generated.Lang.serviceErrorSaveDataFailedMsg,
                    taskResult.error);
            }
        }
    }
}
