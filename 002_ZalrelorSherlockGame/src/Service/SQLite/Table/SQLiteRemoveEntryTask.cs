/*
 * Deletes one given entry object through the connection's DeleteAsync. It then completes the task
 * with Succeed, or passes the exception to SaveDataFailed.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Service.SQLite.Core;
using Zalrelor.Sherlock.Game.Service.SQLite.Data;
using Zalrelor.Sherlock.Game.Service.SQLite.Errors;
using JetBrains.Annotations;
using SQLite.Api;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table
{
    public class SQLiteRemoveEntryTask<TEntry> : SQLiteServiceTask<object>
        where TEntry : class, new()
    {
        private TEntry _entry;
        /// <summary>
        /// A null entry is rejected here, so RemoveData never receives null.
        /// </summary>
        public SQLiteRemoveEntryTask([NotNull] ISQLiteController controller, [NotNull] TEntry entry) : base(controller)
        {
            if (entry == null)
                throw new ArgumentNullException(nameof(entry));
            _entry = entry;
        }

        #region implemented abstract members of ServiceBaseTask

        protected override void DoExecute()
        {
            RemoveData(GetConnection(), _entry);
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _entry = default;
        }

        #endregion

        /// <summary>
        /// Runs as async void, started from DoExecute. The entry's ToString text appears in the
        /// failure message.
        /// </summary>
        private async void RemoveData(ISQLiteAsyncConnection connection, TEntry entry)
        {
            try
            {
                await connection.DeleteAsync(entry);
            }
            catch (Exception e)
            {
                SaveDataFailed(e, "Can't delete entry " + entry, null);
                return;
            }

            // If the task left its working phase while the delete was pending, Succeed is not
            // called.
            if (!isWorkingPhase)
                return;

            Succeed();
        }
    }
}
