/*
 * Writes one or more TEntry objects to their table with a single insert-or-replace call on the
 * async connection, so rows whose key already exists are replaced and the others are added.
 * Success completes the task with Succeed. An exception goes to SaveDataFailed, with every entry's
 * text in the message.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Service.SQLite.Core;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;
using SQLite.Api;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table
{
    public class SQLiteSaveEntryTask<TEntry> : SQLiteServiceTask<object> where TEntry : class, new()
    {
        private IList<TEntry> _entries = null;

        /// <summary>
        /// A null or empty list throws ArgumentNullOrEmptyException, so the save never runs with
        /// nothing to write.
        /// </summary>
        public SQLiteSaveEntryTask([NotNull] ISQLiteController controller, [NotNull, NotEmpty] IList<TEntry> entries)
            : base(controller)
        {
            if (entries == null || entries.Count == 0)
                throw new ArgumentNullOrEmptyException(nameof(entries), entries);
            _entries = entries;
        }

        /// <summary>
        /// Wraps the entry in a one-element array and passes it to the list constructor. That array
        /// has Count 1, so the null check here is the one that rejects a null entry.
        /// </summary>
        public SQLiteSaveEntryTask([NotNull] ISQLiteController controller, [NotNull] TEntry entry)
            : this(controller, new[] { entry })
        {
            if (entry == null)
                throw new ArgumentNullException(nameof(entry));
        }

        protected override void DoExecute()
        {
            SaveData(GetConnection(), _entries);
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _entries = null;
        }

        private async void SaveData(ISQLiteAsyncConnection connection, IList<TEntry> list)
        {
            try
            {
                await connection.InsertOrReplaceAllAsync(list);
            }
            catch (Exception e)
            {
                SaveDataFailed(e, "Can't save entry data: " + string.Join(", ", list), null);
                return;
            }

            if (!isWorkingPhase)
                return;

            Succeed();
        }
    }
}
