/*
 * Base for tasks that change player data through the table task factory. It rejects a null factory
 * and keeps it in a protected field, from which subclasses build their load and save child tasks.
 * On dispose it drops the factory after the service base has done its own cleanup.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Service.SQLite.Core;
using Zalrelor.Sherlock.Game.Service.SQLite.Data;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Consume
{
    public abstract class SQLiteConsumeTask<TResponseData> : SQLiteServiceTask<TResponseData>
        where TResponseData : class
    {
        protected ISQLiteTableTaskFactory _tableTaskFactory;

        protected SQLiteConsumeTask([NotNull] ISQLiteController controller, 
            [NotNull] ISQLiteTableTaskFactory tableTaskFactory) : base(controller)
        {
            if (tableTaskFactory == null) throw new ArgumentNullException(nameof(tableTaskFactory));
            _tableTaskFactory = tableTaskFactory;
        }

        protected override void WillDispose()
        {
            base.WillDispose();
            _tableTaskFactory = null;
        }
    }
}
