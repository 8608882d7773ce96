namespace Zalrelor.Sherlock.Game.Controller.SQLite {
	/// <summary>
	/// Codes reported under the "Zalrelor.Sherlock.SQLite" error domain.
	/// </summary>
	public class SQLiteErrorCode {
		public static readonly string domain = "Zalrelor.Sherlock.SQLite";

		public const int UNKNOWN = 0;
		public const int CANT_CREATE_TABLES = 1;
	}
}
