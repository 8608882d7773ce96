namespace Zalrelor.Sherlock.Game.Controller.Audio
{
	/// <summary>
	/// Типы плееров.
	/// </summary>
	public enum AudioPlayerType
	{
		/// <summary>
		/// Проигрыватель для музыки.
		/// </summary>
		Music = 0,

		/// <summary>
		/// Проигрыватель для звука.
		/// </summary>
		Sound,
	};
}
