/*
 * Builds a SELECT over the table mapped to TEntry, runs it on the controller's async connection
 * and hands the rows to a subclass through LoadSucceed, which decides how they become TResultData.
 * DoExecute starts the query and returns at once. The outcome is reported later, either as a
 * SQLite failure or through LoadSucceed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Service.SQLite.Core;
using Zalrelor.Sherlock.Game.Service.SQLite.Data;
using Zalrelor.Sherlock.Game.Service.SQLite.Errors;
using JetBrains.Annotations;
using SQLite.Api;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table
{
    public abstract class SQLiteLoadTask<TEntry, TResultData> : SQLiteServiceTask<TResultData>
       where TEntry : new()
       where TResultData : class
    {
        private string _selectStr;
        [CanBeNull] private string _whereStr = null;
        [CanBeNull] private object[] _args = null;
        /// <summary>
        /// selectStr goes straight after SELECT and whereStr after WHERE. The args bind to the ?
        /// placeholders of whereStr in order.
        /// </summary>
        public SQLiteLoadTask([NotNull] ISQLiteController controller, string selectStr = "*", string whereStr = null,
                              params object[] args) : base(controller)
        {
            _selectStr = selectStr;
            _whereStr = whereStr;
            _args = args;
        }

        #region implemented abstract members of ServiceBaseTask

        protected override void DoExecute()
        {
            Trace($"Load {typeof(TEntry).Name}, where: {_whereStr}, args: {_args}");
            LoadEntryList(GetConnection());
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _whereStr = null;
            _args = null;
            _selectStr = null;
        }

        #endregion

        protected abstract void LoadSucceed(IList<TEntry> loaded);

        /// <summary>
        /// This is async void, so callers cannot await it. The task's state changes only through
        /// the failure call or LoadSucceed once the query finishes.
        /// </summary>
        private async void LoadEntryList(ISQLiteAsyncConnection connection)
        {
            IList<TEntry> loaded;
            try
            {
                var tableName = connection.GetTableName<TEntry>();
                // For TEntry mapped to table Foo with whereStr "id = ?", the text becomes SELECT *
                // FROM "Foo" WHERE id = ?. An empty or null whereStr leaves out the WHERE clause,
                // so every row is read.
                var sb = new StringBuilder($"SELECT {_selectStr} FROM \"{tableName}\"");
                if (!string.IsNullOrEmpty(_whereStr))
                {
                    sb.Append($" WHERE ");
                    sb.Append(_whereStr);
                }
                // Null args are replaced by an empty array, so a query without placeholders still
                // gets an argument list.
                loaded = await connection.QueryAsync<TEntry>(sb.ToString(), _args ?? new object[] { });
            }
            catch (Exception e)
            {
                SafeFailWithException(FailCode.Sqlite,
                                      GetReason($"Load entries of type {typeof(TEntry).Name} failed",
                                                nameof(LoadEntryList)),
                                      Lang.serviceErrorLoadDataFailedMsg, e, null);
                return;
            }

            // Rows that arrive after the task has left its working phase are dropped without
            // calling LoadSucceed.
            if (!isWorkingPhase)
                return;
            LoadSucceed(loaded);
        }
    }
}
