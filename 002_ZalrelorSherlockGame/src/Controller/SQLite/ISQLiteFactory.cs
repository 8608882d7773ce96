using Zalrelor.UnityCoreLib.Structure;
using JetBrains.Annotations;
using SQLite;
using SQLite.Api;

namespace Zalrelor.Sherlock.Game.Controller.SQLite
{
    /// <summary>
    /// Opens the async connection with the given open flags.
    /// </summary>
    public interface ISQLiteFactory : IFactory
    {
        [NotNull]
        ISQLiteAsyncConnection CreateAsyncConnection([NotNull] string databasePath, SQLiteOpenFlags openFlags);
    }
}
