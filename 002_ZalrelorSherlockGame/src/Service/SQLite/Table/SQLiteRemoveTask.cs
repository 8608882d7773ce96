/*
 * Deletes the rows of TEntry's table that match an optional WHERE text with bound arguments. It
 * runs the statement on the async connection and completes with Succeed or a SQLite failure. The
 * SQL is assembled when the task executes, not when it is built, so whereStr and args are held
 * until DoExecute.
 */
using System;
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
    public class SQLiteRemoveTask<TEntry> : SQLiteServiceTask<object>
        where TEntry : new()
    {
        [CanBeNull] private string _whereStr;
        [CanBeNull] private object[] _args;
        /// <summary>
        /// A null or empty whereStr means no filter, so every row of the table is deleted. This is
        /// how the factory clears whole tables.
        /// </summary>
        public SQLiteRemoveTask([NotNull] ISQLiteController controller,
                              [CanBeNull] string whereStr = null,
                              params object[] args) : base(controller)
        {
            _whereStr = whereStr;
            _args = args;
        }

        protected override void DoExecute()
        {
            RemoveEntryList(GetConnection());
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _whereStr = null;
            _args = null;
        }

        private async void RemoveEntryList(ISQLiteAsyncConnection connection)
        {
            try
            {
                var tableName = connection.GetTableName<TEntry>();
                // With whereStr "num = ?" and args {3}, this sends DELETE FROM "T" WHERE num = ?
                // with 3 bound to the placeholder.
                var sb = new StringBuilder($"DELETE FROM \"{tableName}\"");

                if (!string.IsNullOrEmpty(_whereStr))
                {
                    sb.Append($" WHERE ");
                    sb.Append(_whereStr);
                }

                var sql = sb.ToString();

                // The statement is sent through QueryAsync and any rows it returns are discarded.
                // Only success or an exception matters.
                await connection.QueryAsync<TEntry>(sql, _args ?? new object[] { });
            }
            catch (Exception e)
            {
                SafeFailWithException(FailCode.Sqlite,
                                      GetReason($"Remove entries of type {typeof(TEntry).Name} failed",
                                                nameof(RemoveEntryList)),
                                      Lang.serviceErrorLoadDataFailedMsg, e, null);
                return;
            }

            // Succeed is skipped when the task is no longer in its working phase.
            if (!isWorkingPhase)
                return;

            Succeed();
        }
    }
}
