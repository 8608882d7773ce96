/*
 * Loads at most one row through the shared load task and maps the row count to the result: null,
 * the row, or a failure.
 */
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Service.SQLite.Errors;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table
{
    /// <summary>
    /// Loads the one row of TEntry's table that matches the where clause. No match gives null;
    /// more than one row fails the task.
    /// </summary>
    public class SQLiteLoadEntryTask<TEntry> : SQLiteLoadTask<TEntry, TEntry>
        where TEntry : class, new()
    {
        public SQLiteLoadEntryTask([NotNull] ISQLiteController controller, [NotNull] string whereStr,
                                   params object[] args) : base(controller, "*", whereStr, args)
        {
        }

        protected override void LoadSucceed(IList<TEntry> loaded)
        {
            // A where clause that matches three rows goes to default and fails with
            // MultipleEntries (8), a message naming the count 3 and the type, and a localized
            // message.
            switch (loaded.Count)
            {
                case 0:
                    // No match is a success with null, so callers have to test the result rather
                    // than wait for a failure.
                    Succeed(null);
                    break;
                case 1:
                    Succeed(loaded[0]);
                    break;
                default:
                    FailWith(FailCode.MultipleEntries,
                             $"Found {loaded.Count} entries of type {typeof(TEntry).Name} for a single load",
                             Lang.serviceErrorMultipleEntriesForSingleLoadMsg);
                    break;
            }
        }
    }
}
