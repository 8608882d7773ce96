namespace Zalrelor.Sherlock.Game.Controller.Application
{
	/// <summary>
	/// Статусы для <see cref="IApplicationController"/>.
	/// </summary>
	public enum ApplicationControllerState
	{
		/// <summary>
		/// Неинициализированное состояние.
		/// </summary>
		Uninitialized = 0,

		/// <summary>
		/// Инициализированное состояние, но не запущено.
		/// </summary>
		Initialized,

		/// <summary>
		/// Запущено, но еще не готово к работе.
		/// </summary>
		Starting,

		/// <summary>
		/// Готово к работе.
		/// </summary>
		Ready,

		/// <summary>
		/// Завершение работы.
		/// </summary>
		ShutingDown,
	}
}
