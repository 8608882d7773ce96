namespace Zalrelor.Sherlock.Game.Controller.Application.Startup
{
	/// <summary>
	/// Relative weights of startup tasks for the progress bar; each share is its weight over the
	/// total. For example, assets count 60 of the 161 total, about 37 percent.
	/// </summary>
	public static class StartupTaskWeights
	{
		/// <summary>
		/// Вес задачи инициализации диагностики (Общее-диагностика).
		/// </summary>
		public const float INIT_DIAGNOSTIC = 1f;

		/// <summary>
		/// Вес задачи определения методов локализации (Общее-локализация).
		/// </summary>
		public const float LOCALIZATION_LOADER = 1f;

		/// <summary>
		/// Вес задачи загрузки настроек (Общее-загрузка настроек).
		/// </summary>
		public const float LOAD_OPTIONS = 1f;

		/// <summary>
		/// Вес задачи загрузки ресурсов игры (Общее-загрузка ресурсов).
		/// </summary>
		public const float LOAD_ASSETS = 60f;

		/// <summary>
		/// Вес задачи инициализации ES (Общее-инициализация игры).
		/// </summary>
		public const float INIT_ES = 5f;
		
		/// <summary>
		/// Вес задачи инициализации UI (Общее-инициализация интерфейса).
		/// </summary>
		public const float INIT_UI = 5f;

		/// <summary>
		/// Вес задачи перевода игры на определенную культуру (Общее-культура).
		/// </summary>
		public const float TRANSLATE = 2f;

		/// <summary>
		/// Вес задачи инициализации фейсбука (Общее-инициализация Facebook API).
		/// </summary>
		public const float INIT_FACEBOOK = 10f;

		/// <summary>
		/// Вес задачи инициализации SQLite.
		/// </summary>
		public const float SQLITE_CONNECT = 10f;

		/// <summary>
		/// Вес задачи аутентификации (Общее-авторизация).
		/// </summary>
		public const float AUTH = 5f;

		/// <summary>
		/// Вес задачи инициализации push-уведомлений (Общее-инициализация push-уведомлений).
		/// </summary>
		public const float INIT_PUSH_NOTIFY = 1f;

		/// <summary>
		/// Вес задачи предзагрузки ресурсов главного расследования (Общее-загрузка игры).
		/// </summary>
		public const float PRELOAD_INVESTIGATION = 60f;
	}
}
