/*
 * Creates a task that connects to the database file at a non-empty path and yields the async
 * connection.
 */
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using SQLite.Api;

namespace Zalrelor.Sherlock.Game.Controller.SQLite
{
    public interface ISQLiteTaskFactory : IFactory
    {
        [NotNull]
        ITask<ISQLiteAsyncConnection> CreateConnect([NotNull, NotEmpty] string dbFilePath);
    }
}
