/*
 * Factory for video tasks. It plays the intro asset through a video manager, with
 * clearAfterPlaying defaulting to false, and it prepares or plays a video, yielding the
 * IVideoPlayer.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Video
{
	public interface IVideoTaskFactory : IFactory
	{
		[NotNull]
		ITask<object> CreatePlayIntro([NotNull] IVideoManager videoManager, [NotNull] IAsset asset, bool clearAfterPlaying = false);
		[NotNull]
		ITask<IVideoPlayer> CreatePrepareVideo([NotNull] IAsset asset);
		[NotNull]
		ITask<IVideoPlayer> CreatePlayVideo([NotNull] IVideoPlayer videoPlayer);
	}
}
