/*
 * Moves the loaded investigation from not started to in progress and logs the start. DoAddLoad
 * registers the investigation load. DoExecuteMethod checks the state, queues a save of the changed
 * state entry followed by a dated InvestigationStarted log entry, and runs that sequence with the
 * log entry as the result. Any other state fails with code 13 and saves nothing.
 */
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game {
    public class SQLiteInvestigationStartedTask : SQLiteInvestigationServiceMethodTask<IInvestigationLogEntry> {
        private LoadedData<CurrentInvestigationData> _investigationData;
        
        private ITimeManager _timeManager;
        private ICommonTaskFactory _commonTaskFactory;

        /// <exception cref="ArgumentNullException"><paramref name="timeManger"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="commonTaskFactory"/> is <c>null</c>.</exception>
        public SQLiteInvestigationStartedTask([NotNull] ISQLiteController controller, [NotNull] ITimeManager timeManger, [NotNull] ISQLiteTableTaskFactory tableTaskFactory, [NotNull] ICommonTaskFactory commonTaskFactory)
            : base(controller, tableTaskFactory)
        {
            if (timeManger == null) {
                throw new ArgumentNullException(nameof(timeManger));
            }
            if (commonTaskFactory == null) {
                throw new ArgumentNullException(nameof(commonTaskFactory));
            }

            _timeManager = timeManger;
            _commonTaskFactory = commonTaskFactory;
        }

        public void Setup()
        {
            SetupComplete();
        }
        
        protected override void DoAddLoad()
        {
            _investigationData = AddLoadDataTask(tableTaskFactory.CreateLoadInvestigationData(false));
        }

        protected override void DoExecuteMethod()
        {
            var investigationData = _investigationData.value;
            // Only NotStarted may be started. Repeating the call after a successful start fails
            // instead of writing a second start entry.
            if (investigationData.currentState == InvestigationState.NotStarted) {
                // обновляем состояние
                investigationData.currentState = InvestigationState.InProgress;
                
                var sequence = _commonTaskFactory.CreateSequence<object>();

                // Only the currentState entry is saved, not the whole record. The state change
                // made above reaches storage through this task.
                sequence.Add(tableTaskFactory.CreateSaveInvestigationEntries(
                    new List<InvestigationEntryData> {
                            investigationData.GetKeyValue(nameof(CurrentInvestigationData.currentState)),
                        }));

                // добавляем запись в лог
                var logEntryData = new InvestigationLogEntryData {
                    logEntryType = InvestigationLogEntryType.InvestigationStarted,
                    entryDate = _timeManager.currentTime,
                };
                
                sequence.Add(
                    tableTaskFactory.CreateSaveInvestigationLogData(logEntryData));

                // The log entry saved in the sequence is also the task's result, so the caller
                // receives the same type and date that were stored.
                ExecuteSaveChildTaskAndComplete(sequence,
                    "Save investigation state failed",
                    logEntryData);
            }
            else {
                // The failure message includes the actual state name, for example InProgress, to
                // show which state blocked the start.
                var sn = investigationData.currentState.ToString();
                FailWith(13, "The current state should be not started, but it is " + sn,
                    Controller.Localization.Generated.Lang.serviceErrorIncorrectInvestigationStateMsg);
            }
        }

        protected override void DoManagedDispose()
        {
            _investigationData = null;
            _timeManager = null;
            _commonTaskFactory = null;
        }

        protected override void DoInterrupt()
        {
            
        }
    }
}
