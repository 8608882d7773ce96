namespace Zalrelor.Sherlock.Game.Controller.Settings {
	/// <summary>
	/// Codes reported under the "Zalrelor.Sherlock.Settings" error domain.
	/// </summary>
	public class SettingsErrorCode {
		public static readonly string domain = "Zalrelor.Sherlock.Settings";

		public const int UNKNOWN = 0;
		/// <summary>
		/// Не удалось получить данные по пермишену на пуши
		/// </summary>
		public const int CANT_GET_PUSH_NOTIFICATION_PERMISSION_INFO = 1;
		/// <summary>
		/// Не удалось получить с сервера настройки
		/// </summary>
		public const int FETCH_REMOTE_SETTING_FAILED = 2;
		/// <summary>
		/// Не удалось скрыть панель настроек
		/// </summary>
		public const int HIDE_SETTINGS_PANEL_FAILED = 3;
	}
}
