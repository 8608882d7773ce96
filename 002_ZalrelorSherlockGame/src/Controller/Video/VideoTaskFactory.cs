/*
 * Builds video tasks by resolving them from the main dependency container, so their constructor
 * dependencies are injected, and then calling their Setup before returning them. Callers therefore
 * receive tasks that are already set up. Arguments are checked before resolving, so a bad argument
 * throws without creating a task.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using System;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Component.Manager;
using AssetType = Zalrelor.Sherlock.Game.Model.Resources.AssetType;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Video
{
    public class VideoTaskFactory : Factory, IVideoTaskFactory
    {
		private IDependencyContrainer _di;

		public VideoTaskFactory([NotNull] IDependencyInjection dependencyInjection)
        {
            if (dependencyInjection == null)
                throw new ArgumentNullException(nameof(dependencyInjection));

            // Only the main container is kept; the dependencyInjection object itself is not
            // stored.
            _di = dependencyInjection.main;
        }

		#region IVideoTaskFactory implementation

        public ITask<Object> CreatePlayIntro(IVideoManager videoManager, IAsset asset, bool clearAfterPlaying = false)
        {
            if (videoManager == null) throw new ArgumentNullException(nameof(videoManager));
            if (asset == null) throw new ArgumentNullException(nameof(asset));
            // These checks repeat those in PlayIntroTask.Setup so the exception comes before a
            // task is resolved.
            if (asset.type != Game.Model.Resources.AssetType.VideoClip)
                throw new ArgumentException("Incorrect type of asset");

            var t = _di.Resolve<PlayIntroTask>();
            t.Setup(videoManager, asset, clearAfterPlaying);
            return t;
        }

        public ITask<IVideoPlayer> CreatePrepareVideo(IAsset asset)
        {
            if (asset == null) throw new ArgumentNullException(nameof(asset));

            var t = _di.Resolve<PrepareVideoTask>();
            t.Setup(asset);
            return t;
        }

        public ITask<IVideoPlayer> CreatePlayVideo(IVideoPlayer videoPlayer)
        {
            if (videoPlayer == null) throw new ArgumentNullException(nameof(videoPlayer));

            var t = _di.Resolve<PlayVideoTask>();
            t.Setup(videoPlayer);
            return t;
        }

		#endregion IVideoTaskFactory implementation

		/// <summary>
		/// Only drops the container reference; tasks already created are not disposed here.
		/// </summary>
		protected override void DoManagedDispose()
        {
            _di = null;
        }
    }
}
