/*
 * Answers whether any row matches the where clause, by loading the matching rows and reporting a
 * non-zero count.
 */
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Response;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table
{
    /// <summary>
    /// Tells whether TEntry's table holds a row that matches the where clause.
    /// </summary>
    public class SQLiteExistsEntryTask<TEntry> : SQLiteLoadTask<TEntry, BoolResponseData>
        where TEntry : new()
    {
        public SQLiteExistsEntryTask([NotNull] ISQLiteController controller, [NotNull] string whereStr,
                                     params object[] args) : base(controller, "*", whereStr, args)
        {
        }

        protected override void LoadSucceed(IList<TEntry> loaded)
        {
            // Two matching rows give true and none gives false; each matching row is loaded with
            // all its columns just to be counted.
            Succeed(new BoolResponseData { value = loaded.Count > 0 });
        }
    }
}
