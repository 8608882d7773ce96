namespace Zalrelor.Sherlock.Game.Component.Manager
{
	/// <summary>
	/// Менеджер для работы с <see cref="UnityEngine.Screen"/>.
	/// </summary>
	public interface IScreenManager
	{
		/// <summary>
		/// Текущая ширина окна.
		/// </summary>
		int width { get; }

		/// <summary>
		/// Текущая высота окна.
		/// </summary>
		int height { get; }

		/// <summary>
		/// Время, через которое произойдет отключение режима "Не засыпать".
		/// </summary>
		int sleepTimeoutSeconds { get; set; }

		/// <summary>
		/// Сбрасывает таймаут до значения, указанного в ProjectSettings.
		/// </summary>
		void ResetSleepTimeoutToSystemSettings();
	}
}
