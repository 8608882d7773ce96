using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Table
{
    /// <summary>
    /// Loads every row of TEntry's table that matches the optional where clause; no match gives an
    /// empty list.
    /// </summary>
    public class SQLiteLoadEntryListTask<TEntry> : SQLiteLoadTask<TEntry, IList<TEntry>>
        where TEntry : new()
    {
        public SQLiteLoadEntryListTask([NotNull] ISQLiteController controller, [CanBeNull] string whereStr = null,
                                       params object[] args) : base(controller, "*", whereStr, args)
        {
        }

        protected override void LoadSucceed(IList<TEntry> loaded)
        {
            Succeed(loaded);
        }
    }
}
