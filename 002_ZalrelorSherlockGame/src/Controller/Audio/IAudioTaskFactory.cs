/*
 * Builds the audio tasks: starting a soundtrack, playing a sound effect, and creating a player for
 * an audio asset.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Audio
{
	/// <summary>
	/// Фабрика задач для аудио.
	/// </summary>
	public interface IAudioTaskFactory : IFactory
	{
		[NotNull]
		ITask<object> CreateStartSoundtrack(bool isLocation);

		/// <summary>
		/// Unlike the other two methods, this returns an IPlaySoundEffect rather than a generic
		/// ITask.
		/// </summary>
		[NotNull]
		IPlaySoundEffect CreatePlaySoundEffect(SoundEffect soundEffect);

		[NotNull]
		ITask<IAudioPlayer> CreateAudioPlayer([NotNull] IAudioAsset audioAsset, AudioPlayerType playerType);
	}
}
