/*
 * Creates async SQLite connections for a given file path and flags, and rejects a null or empty
 * path before anything is opened. It holds no state, so disposal has nothing to release.
 */
namespace Zalrelor.Sherlock.Game.Controller.SQLite {
	public class SQLiteFactory : Factory, ISQLiteFactory {
		public global::SQLite.Api.ISQLiteAsyncConnection CreateAsyncConnection(string databasePath, global::SQLite.SQLiteOpenFlags openFlags) {
			if (string.IsNullOrEmpty(databasePath)) {
				throw new UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException("databasePath", databasePath);
			}

			return new global::SQLite.SQLiteAsyncConnection(databasePath, openFlags, true);
		}

		protected override void DoManagedDispose() { }
	}
}
