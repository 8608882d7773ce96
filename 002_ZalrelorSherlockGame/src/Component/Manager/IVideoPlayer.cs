/*
 * Controls one disposable video player identified by name and id. Prepare takes a non-empty URI,
 * and isPrepared reports whether preparation has finished; playback is driven with Play, Pause and
 * Stop. Callers subscribe and unsubscribe in matching add/remove pairs for preparation completion,
 * reaching the loop point, and errors. Each handler receives this player, and the error handler
 * also receives a message string.
 */
using System;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using UnityEngine.Video;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
	public interface IVideoPlayer : IDisposable
	{
		string name { get; }
		int id { get; }
		bool isPrepared { get; }
		ICameraDisplay camera { get; set; }

		VideoPlayer GetVideoPlayer();

		void Prepare([NotNull, NotEmpty] string uri);
		void Play();
		void Pause();
		void Stop();

		void AddPrepareCompleteCallback([NotNull] Action<IVideoPlayer> value);
		void RemovePrepareCompleteCallback([NotNull] Action<IVideoPlayer> value);

		void AddLoopPointReachedHandler([NotNull] Action<IVideoPlayer> value);
		void RemoveLoopPointReachedHandler([NotNull] Action<IVideoPlayer> value);

		void AddErrorReceivedHandler([NotNull] Action<IVideoPlayer, string> value);
		void RemoveErrorReceivedHandler([NotNull] Action<IVideoPlayer, string> value);
	}
}
