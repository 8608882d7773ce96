/*
 * Saves one investigation log entry by replacing it. A sequence first removes the stored entry
 * that matches it and then inserts the given entry, so the stored values become those of the entry
 * passed in. DoExecute hands the sequence to ExecuteChildTaskAndComplete and never calls Succeed
 * or FailWith itself.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Service.SQLite.Core;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table.Investigation
{
    public class SQLiteSaveInvestigationLogEntryTask : SQLiteServiceTask<InvestigationLogEntryData>
    {
        private ISQLiteTableTaskFactory _tableTaskFactory;
        private InvestigationLogEntryData _entry;
        private ICommonTaskFactory _commonTaskFactory;

        /// <summary>
        /// All three dependencies and the entry are required; each null throws
        /// ArgumentNullException carrying its name.
        /// </summary>
        public SQLiteSaveInvestigationLogEntryTask(
            [NotNull] ISQLiteController controller,
            [NotNull] ISQLiteTableTaskFactory tableTaskFactory,
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] InvestigationLogEntryData entry)
            : base(controller)
        {
            if (tableTaskFactory == null)
            {
                throw new ArgumentNullException("tableTaskFactory");
            }

            if (commonTaskFactory == null)
            {
                throw new ArgumentNullException("commonTaskFactory");
            }

            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }

            _tableTaskFactory = tableTaskFactory;
            _commonTaskFactory = commonTaskFactory;
            _entry = entry;
        }

        protected override void DoExecute()
        {
            var seq = _commonTaskFactory.CreateSequence<object>();
            // Removal is added before insertion, so the insert runs after the old entry is gone
            // rather than next to it.
            seq.Add(_tableTaskFactory.CreateRemoveInvestigationLogEntry(_entry), 1);
            seq.Add(_tableTaskFactory.CreateInsertInvestigationLogData(_entry), 1);
            ExecuteChildTaskAndComplete(seq);
        }

        protected override void DoManagedDispose()
        {
            _commonTaskFactory = null;
            _tableTaskFactory = null;
            _entry = null;
        }

        protected override void DoInterrupt()
        {
        }
    }
}
