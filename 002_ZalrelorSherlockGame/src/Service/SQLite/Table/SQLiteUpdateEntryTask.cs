/*
 * Updates selected properties of one stored TEntry row, found by primary key, and writes the row
 * back. Each dictionary key names a public property of TEntry and is set by reflection; keys
 * matching no property are skipped because GetProperty returns null. The work runs in an async
 * void method started from DoExecute, so failures are reported through SaveDataFailed instead of
 * being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Service.SQLite.Core;
using JetBrains.Annotations;
using SQLite.Api;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table
{
    public class SQLiteUpdateEntryTask<TEntry> : SQLiteServiceTask<object> 
        where TEntry : class, new()
    {
        private object _pk;
        private Dictionary<string, object> _dictionary;

        public SQLiteUpdateEntryTask(
            [NotNull] ISQLiteController controller,
            object pk,
            Dictionary<string, object> dictionary)
            : base(controller)
        {
            _pk = pk;
            _dictionary = dictionary;
        }

        protected override void DoManagedDispose()
        {
            _pk = null;
            _dictionary = null;
        }

        protected override void DoExecute()
        {
            UpdateData(GetConnection());
        }

        protected override void DoInterrupt()
        {
        }

        private async void UpdateData(ISQLiteAsyncConnection connection)
        {
            try
            {
                var dbRecord = await connection.FindAsync<TEntry>(_pk);
                if (dbRecord != null)
                {
                    // update properties
                    for (var i = _dictionary.Count; i-- > 0;)
                    {
                        var item = _dictionary.ElementAt(i);
                        var propName = item.Key;
                        var value = item.Value;
                        dbRecord.GetType().GetProperty(propName)?.SetValue(dbRecord, value, null);
                    }

                    await connection.UpdateAsync(dbRecord);
                }
                else
                {
                    // No row with this primary key exists, so nothing is updated.
                    SaveDataFailed(new Exception(errorDomain), "Entry not found TEntry, pk: " + _pk);
                }
            }
            catch (Exception e)
            {
                SaveDataFailed(e, "Can't update TEntry, id: " + _pk);
                // Returning here keeps an exception from ever reaching Succeed below.
                return;
            }

            if (isWorkingPhase)
            {
                Succeed();
            }
        }
    }
}
