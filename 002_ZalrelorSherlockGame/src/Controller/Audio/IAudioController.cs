using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Audio
{
    /// <summary>
    /// Контроллер для работы со звуком.
    /// </summary>
	public interface IAudioController : IController
    {
		/// <summary>
		/// True while soundtrack music is playing; the audio manager's own flag counts playback
		/// even when muted.
		/// </summary>
		bool isPlayingMusic { get; }

		/// <summary>
		/// Must be called before any other member, since every dependency is passed in here and all
		/// are required non-null.
		/// </summary>
		void Setup([NotNull] Settings.ISettingsController settingsController,
			[NotNull] IAudioManager audioManager,
			[NotNull] IObjectManager objectManager,
			[NotNull] IAudioTaskFactory taskFactory);

		/// <summary>
		/// Начать воспроизведение звуковой дорожки. Если ранее была запущена какная-то музыка, то предыдущая останавливается.
		/// </summary>
		void StartSoundtrack(bool isLocation);

		/// <summary>
		/// Воспроизвести звуковой эффект.
		/// </summary>
		void PlaySoundEffect(SoundEffect soundEffect);

		/// <summary>
		/// Остановить воспроизведение музыки.
		/// </summary>
		void StopSoundtrack();

		/// <summary>
		/// Restarts the soundtrack only when one is already set, otherwise it does nothing.
		/// </summary>
		void RestartSoundtrackIfExist();

		#region Tasks
		/// <summary>
		/// Returns a task, so the soundtrack starts only when the task is run, not when it is
		/// created.
		/// </summary>
		[NotNull]
		ITask<object> CreateStartSoundtrack(bool playLocationSoundtrack);

		[NotNull]
		ITask<object> CreatePlaySoundEffect(SoundEffect soundEffect);

		/// <summary>
		/// The player is delivered through the task result once the asset is ready.
		/// </summary>
		[NotNull]
		ITask<IAudioPlayer> CreateAudioPlayer([NotNull] IAudioAsset audioAsset, AudioPlayerType playerType);
		#endregion
	}
}
