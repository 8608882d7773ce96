/*
 * Saves key-value entries with one insert-or-replace call. For player parameters only, it also
 * merges the saved values into the cached userParams once the task completes without error.
 * DoExecute starts the async write, and SaveData ends in Succeed or SaveDataFailed. OnComplete
 * then runs after base.OnComplete and uses result.error to decide whether the cache may be
 * updated. Entries of other key-value types are written but leave the cache untouched.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Game.Service.SQLite.Core;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;
using SQLite.Api;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table
{
    public class SQLiteSaveKeyValueTask<TEntry> : SQLiteServiceTask<object>
        where TEntry : KeyValueData, new()
    {
        private IList<TEntry> _entries = null;

        public SQLiteSaveKeyValueTask([NotNull] ISQLiteController controller, [NotNull, NotEmpty] IList<TEntry> entries)
            : base(controller)
        {
            if (entries == null || entries.Count == 0)
                throw new ArgumentNullOrEmptyException(nameof(entries), entries);
            _entries = entries;
        }

        public SQLiteSaveKeyValueTask([NotNull] ISQLiteController controller, [NotNull] TEntry entry)
            : this(controller, new[] { entry })
        {
            if (entry == null)
                throw new ArgumentNullException(nameof(entry));
        }

        protected override void DoExecute()
        {
            Trace("Save " + _entries.Join(", "));
            SaveData(GetConnection(), _entries);
        }

        protected override void OnComplete()
        {
            base.OnComplete();

            // The type test makes the cast to PlayerParamEntryData below succeed. A null
            // userParams cache is left as null.
            if (result.error == null && typeof(TEntry) == typeof(PlayerParamEntryData))
            {
                var cache = GetCache();
                if (cache.userParams != null)
                {
                    var cachedParams = cache.userParams;
                    var count = cachedParams.Count;
                    var savedParams = _entries;
                    var savedParamsCount = savedParams.Count;

                    // Each saved entry is matched to a cached one by key: a match takes the new
                    // value, and an unmatched entry is appended. With cache [a=1, b=2] and saved
                    // [b=5, c=7], the cache becomes [a=1, b=5, c=7].
                    for (int i = 0; i < savedParamsCount; i++)
                    {
                        var savedParam = savedParams[i];

                        var key = savedParam.key;

                        PlayerParamEntryData cacheParam = null;
                        for (int j = 0; j < count; j++)
                        {
                            var cp = cachedParams[j];
                            if (cp.key == key)
                            {
                                cacheParam = cp;
                                break;
                            }
                        }

                        if (cacheParam != null)
                        {
                            cacheParam.value = savedParam.value;
                        }
                        else
                        {
                            // A read-only cache list is copied into a new List before the first
                            // append, and that copy is what gets stored back into
                            // cache.userParams.
                            if (cachedParams.IsReadOnly)
                                cachedParams = new List<PlayerParamEntryData>(cachedParams);

                            cachedParams.Add(savedParam as PlayerParamEntryData);
                            // Raising count lets the inner search see entries appended earlier in
                            // this loop. A key repeated within the saved batch therefore updates
                            // the appended entry instead of adding it again.
                            count++;
                        }
                    }

                    cache.userParams = cachedParams;
                }
            }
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
                SaveDataFailed(e, "Can't save key value data: " + string.Join(", ", list), null);
                return;
            }

            if (!isWorkingPhase)
                return;

            Succeed();
        }
    }
}
