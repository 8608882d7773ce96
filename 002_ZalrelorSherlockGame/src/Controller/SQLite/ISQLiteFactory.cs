/*
 * Creates an async SQLite connection from a database path and open flags; aliases settle clashing
 * NotNull and connection names.
 */
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using SQLite;
using SQLite.Api;
using ISQLiteAsyncConnection = SQLite.Api.ISQLiteAsyncConnection;

namespace Zalrelor.Sherlock.Game.Controller.SQLite
{
    public interface ISQLiteFactory : IFactory
    {
        [NotNull]
        ISQLiteAsyncConnection CreateAsyncConnection([NotNull] string databasePath, SQLiteOpenFlags openFlags);
    }
}
