/*
 * Declares how audio players are made and released. CreateAudioPlayer builds a named player of a
 * given type from an update manager and a time manager, and AudioPlayerWillDispose is the notice
 * given for a player before it is disposed.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Audio
{
	/// <summary>
	/// Фабрика для создания плееров.
	/// </summary>
	public interface IAudioPlayerFactory
	{
		[NotNull]
		IAudioPlayer CreateAudioPlayer([NotNull] IUpdateManager updateManager,
			[NotNull] ITimeManager timeManager,
			AudioPlayerType type,
			[NotNull] string playerName);

		void AudioPlayerWillDispose([NotNull] IAudioPlayer audioPlayer);
	}
}
