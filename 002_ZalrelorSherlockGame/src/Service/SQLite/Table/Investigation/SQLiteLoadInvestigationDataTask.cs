/*
 * Loads the saved current-investigation record and then fills in its child lists through further
 * table tasks. The base load task passes the record to LoadCompleted. This class keeps it in
 * _record and loads the active missions, then loads the investigation log entries only when
 * loadLogEntries was true. Each step runs as a child task, and the record goes to Succeed only
 * after the last requested step. Any child error fails the whole task with loadDataError and keeps
 * the child's error attached.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table.Investigation
{
    public class SQLiteLoadInvestigationDataTask : SQLiteLoadSaveRecordTask<CurrentInvestigationData, InvestigationEntryData>
    {
        private ISQLiteTableTaskFactory _tableTaskFactory;
        private CurrentInvestigationData _record;
        private bool _loadLogEntries;

        /// <summary>
        /// loadLogEntries defaults to false, so by default this task does not set logDataList.
        /// </summary>
        public SQLiteLoadInvestigationDataTask(
            [NotNull] ISQLiteController controller,
            [NotNull] ISQLiteTableTaskFactory tableTaskFactory,
            bool loadLogEntries = false)
            : base(controller)
        {
            if (tableTaskFactory == null)
            {
                throw new ArgumentNullException("tableTaskFactory");
            }

            _tableTaskFactory = tableTaskFactory;
            _loadLogEntries = loadLogEntries;
        }

        protected override void LoadCompleted(CurrentInvestigationData record)
        {
            // The record is kept in a field because the child-task callbacks below attach their
            // lists to it.
            _record = record;
            
            // load active missions
            ExecuteChildTask(
                _tableTaskFactory.CreateLoadActiveMissionDataList(),
                OnLoadActiveMissions);
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            _tableTaskFactory = null;
            _record = null;
            _loadLogEntries = false;
        }

        private void OnLoadActiveMissions(ITaskResult<ITask<IList<ActiveMissionData>>, IList<ActiveMissionData>> res)
        {
            // If the task has left its working phase by the time the child finishes, the result is
            // ignored and _record is left untouched.
            if (!isWorkingPhase)
            {
                return;
            }

            if (res.error == null)
            {
                _record.activeMissions = res.data;

                // Log entries load only after active missions have succeeded, so both lists are
                // never loaded at the same time.
                if (_loadLogEntries)
                {
                    // load log entries
                    ExecuteChildTask(
                        _tableTaskFactory.CreateLoadInvestigationLogDataList(),
                        OnLoadLogEntries);
                }
                else
                {
                    Succeed(_record);
                }
            }
            else
            {
                FailWith(
                    ServiceErrorCode.domain,
                    ServerServiceErrorCodes.loadDataError,
                    "Can't load active missions.",
                    Lang.serviceErrorLoadDataFailedMsg,
                    res.error);
            }
        }

        private void OnLoadLogEntries(ITaskResult<ITask<IList<InvestigationLogEntryData>>, IList<InvestigationLogEntryData>> res)
        {
            // Same working-phase guard as for active missions: a late result is dropped.
            if (!isWorkingPhase)
            {
                return;
            }

            if (res.error == null)
            {
                _record.logDataList = res.data;
                Succeed(_record);
            }
            else
            {
                FailWith(
                    ServiceErrorCode.domain,
                    ServerServiceErrorCodes.loadDataError,
                    "Can't load log entries.",
                    Lang.serviceErrorLoadDataFailedMsg,
                    res.error);
            }
        }
    }
}
