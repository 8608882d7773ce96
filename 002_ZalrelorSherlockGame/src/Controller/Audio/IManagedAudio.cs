namespace Zalrelor.Sherlock.Game.Controller.Audio
{
    /// <summary>
    /// Связанный с аудио ресурс. К примеру, если его создали плеер, для связи с плеером.
    /// </summary>
	public interface IManagedAudio
    {
		/// <summary>
		/// Вызывается при постановке на паузу аудио ресурса.
		/// </summary>
		void Pause();

		/// <summary>
		/// Вызывается при возобновлении проигрывания аудио ресурса.
		/// </summary>
		void Resume();
    }
}
