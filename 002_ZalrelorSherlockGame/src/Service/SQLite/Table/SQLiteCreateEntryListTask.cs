/*
 * Inserts the given entries with one InsertAllAsync call and completes the task without a result,
 * or fails it through SaveDataFailed when the insert throws.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Service.SQLite.Core;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;
using SQLite.Api;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table
{
    /// <summary>
    /// Inserts a non-empty list of new entries in one call. Auto-increment keys are set on the
    /// entries once they are stored.
    /// </summary>
    public class SQLiteCreateEntryListTask<TEntry> : SQLiteServiceTask<object> where TEntry : class, new()
    {
        private IList<TEntry> _entries;

        public SQLiteCreateEntryListTask([NotNull] ISQLiteController controller, [NotNull, NotEmpty] IList<TEntry> entries)
            : base(controller)
        {
            if (entries == null || entries.Count == 0)
                throw new ArgumentNullOrEmptyException(nameof(entries), entries);
            _entries = entries;
        }

        /// <summary>
        /// The chained constructor runs first, so a null entry arrives there as a one-item array
        /// that passes its count check; the test below is what rejects it.
        /// </summary>
        public SQLiteCreateEntryListTask([NotNull] ISQLiteController controller, [NotNull] TEntry entry)
            : this(controller, new[] { entry })
        {
            if (entry == null)
                throw new ArgumentNullException(nameof(entry));
        }

        protected override void DoExecute()
        {
            CreateData(GetConnection(), _entries);
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _entries = null;
        }

        /// <summary>
        /// async void: DoExecute returns at the first await, and the outcome reaches the task only
        /// through SaveDataFailed or Succeed.
        /// </summary>
        private async void CreateData(ISQLiteAsyncConnection connection, IList<TEntry> list)
        {
            try
            {
                await connection.InsertAllAsync(list);
            }
            catch (Exception e)
            {
                SaveDataFailed(e, "Can't create entry data: " + string.Join(", ", list), null);
                return;
            }

            // DoInterrupt does not cancel the insert, so this check keeps a task that left its
            // working phase during the insert from succeeding.
            if (!isWorkingPhase)
                return;

            Succeed();
        }
    }
}
