/*
 * Handles a request to speed up the timer of the current action in an active investigation
 * mission. Setup stores the mission number and action index. DoAddLoad registers a load of the
 * current investigation data, and DoExecuteMethod uses the loaded value to check the mission, the
 * action and the timer state. When every check passes, it flags the mission as sped up and queues
 * a save of the mission and a save of a timer-up log entry in one sequence.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game
{
    public class
        SQLiteSpeedUpActionTimerTask : SQLiteInvestigationServiceMethodTask<IInvestigationLogEntry>
    {
        /// <summary>
        /// Both values come from Setup. DoExecuteMethod compares them with the loaded mission, and
        /// they are narrowed to ushort for the log entry.
        /// </summary>
        private int _missionNum;
        private int _actionIndex;

        private bool _missionCompleted;
        private int _currentLocationIndex;
        private string _playerCharacterUid;

        /// <summary>
        /// Filled by the load registered in DoAddLoad and read through its value in
        /// DoExecuteMethod.
        /// </summary>
        private LoadedData<CurrentInvestigationData> _investigationData;

        private ICommonTaskFactory _commonTaskFactory;
        private ITimeManager _timeManager;

        public SQLiteSpeedUpActionTimerTask(
            [NotNull] ISQLiteController controller,
            [NotNull] ITimeManager timeManager,
            [NotNull] ISQLiteTableTaskFactory tableTaskFactory,
            [NotNull] ICommonTaskFactory commonTaskFactory) :
            base(controller, tableTaskFactory)
        {
            if (timeManager == null) throw new ArgumentNullException(nameof(timeManager));
            if (commonTaskFactory == null) throw new ArgumentNullException(nameof(commonTaskFactory));

            _commonTaskFactory = commonTaskFactory;
            _timeManager = timeManager;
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
            _investigationData =
                AddLoadDataTask(tableTaskFactory.CreateLoadInvestigationData(false));
        }

        protected override void DoExecuteMethod()
        {
            var missionNum = _missionNum;
            var actionIndex = _actionIndex;
            var investigationData = _investigationData.value;

            // The mission is examined only when FindMissionOrFail returns true. Otherwise this
            // method does nothing more.
            if (FindMissionOrFail(investigationData, missionNum,
                    out var activeMission))
            {
                // The request must name the action the mission is currently on. A stale index,
                // such as 2 when currentAction is 3, fails with the mismatch code.
                if (activeMission.currentAction == actionIndex)
                {
                    // Speed-up needs a running timer, which is the reverse of the start-timer
                    // task. A timerStarted still at its default value means the timer was never
                    // started.
                    if (!activeMission.timerStarted.IsDefault())
                    {
                        // The flag is set on the loaded mission object before the save task is
                        // created, so the mission handed to CreateSaveActiveMission already
                        // carries it.
                        activeMission.speedUp = true;

                        // The mission save is added first and the log save second.
                        var saveAndCompleteTask = _commonTaskFactory.CreateSequence<object>();

                        var speedUpTask =
                            tableTaskFactory.CreateSaveActiveMission(activeMission);
                        saveAndCompleteTask.Add(speedUpTask, 1);

                        // The ushort casts keep only the low 16 bits, so a mission number of 65536
                        // would be logged as 0.
                        var logEntryData = new InvestigationLogEntryData
                        {
                            logEntryType = InvestigationLogEntryType.ActionTimerUp,
                            mission = (ushort)missionNum,
                            actionIndex = (ushort)actionIndex,
                            entryDate = _timeManager.currentTime
                        };
                        var saveLogDataTask =
                            tableTaskFactory.CreateSaveInvestigationLogData(logEntryData);
                        saveAndCompleteTask.Add(saveLogDataTask, 1);

                        // The sequence, a failure message and the log entry built above are handed
                        // over together.
                        ExecuteSaveChildTaskAndComplete(saveAndCompleteTask,
                            "Save speed up action timer failed", logEntryData);
                    }
                    else
                    {
                        FailWith(ServerServiceErrorCodes.notTimerStarted,
                            "Can't speed up action timer, because timer is not started",
                            Controller.Localization.Generated.Lang.serviceErrorMissionTimerNotStartedMsg);
                    }
                }
                else
                {
                    // The message shows both indices, for example index <2> against current index
                    // <3>.
                    FailWith(ServerServiceErrorCodes.actionWithIndexDoesNotMatchActiveDo,
                        "Can't speed up action timer, because index <" + actionIndex +
                        "> is not match current index <" + activeMission.currentAction +
                        ">.",
                        Controller.Localization.Generated.Lang.serviceErrorActionDoesNotMatchMsg);
                }
            }
        }

        protected override void DoInterrupt()
        {
        }

        #endregion

        /// <summary>
        /// Drops the factory and time manager references and resets the stored mission number and
        /// action index to 0.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _commonTaskFactory = null;
            _timeManager = null;

            _missionNum = 0;
            _actionIndex = 0;
        }
    }
}
