/*
 * Loads a video clip asset as an IVideoPlayer and succeeds with that player only when it is
 * already prepared to play. The load runs as a child task from the resource controller, and
 * OnLoadComplete turns its result into success or one of two error codes.
 */
using Lang = Zalrelor.Sherlock.Game.Controller.Localization.Generated.Lang;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Game.Model.Resources;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Video
{
	public class PrepareVideoTask : VideoTask<IVideoPlayer>
    {
        private IResourceController _resourceController;

        private IAsset _asset;

        public PrepareVideoTask([NotNull] IResourceController resourceController)
        {
            if (resourceController == null) throw new ArgumentNullException(nameof(resourceController));

            _resourceController = resourceController;
        }

        public void Setup([NotNull] IAsset asset)
        {
            if (asset == null) throw new ArgumentNullException(nameof(asset));
            // Only VideoClip assets are accepted, because the resource is loaded as an
            // IVideoPlayer.
            if (asset.type != Game.Model.Resources.AssetType.VideoClip)
                throw new ArgumentException("Incorrect type of asset");

            _asset = asset;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                var t = _resourceController.CreateLoadResource<IVideoPlayer>(_asset);
                ExecuteChildTask(t, OnLoadComplete);
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _resourceController = null;

            _asset = null;
        }

        private void OnLoadComplete(ITaskResult<ITask<IResource<IVideoPlayer>>, IResource < IVideoPlayer >> res)
        {
            // Results arriving outside the working phase are ignored so the task is not finished
            // twice.
            if (!isWorkingPhase)
                return;

            if (res.error == null)
            {
                var player = res.data?.data;
                if (player != null)
                {
                    // The task does not wait for preparation: a player that loaded but is not yet
                    // prepared fails with PREPARE_VIDEO_FAILED rather than being prepared here.
                    if (player.isPrepared)
                    {
                        Trace("Player available & prepared");
                        Succeed(player);
                    }
                    else
                    {
                        FailWith(VideoErrorCode.PREPARE_VIDEO_FAILED,
                            "Video load was complete but player not prepared for playing clip",
                            Lang.videoErrorPrepareFailedMsg);
                    }
                }
                else
                {
                    // A load that reports no error but yields no player counts as a preparation
                    // failure, not a load failure.
                    FailWith(VideoErrorCode.PREPARE_VIDEO_FAILED, "Video load was complete but player unavailable",
                        Lang.videoErrorPrepareFailedMsg);
                }
            }
            else
            {
                // Only an actual load error uses LOAD_VIDEO_FAILED, and it keeps the underlying
                // error as the parent.
                FailWith(VideoErrorCode.LOAD_VIDEO_FAILED, "Load video clip failed", Lang.videoErrorLoadFailedMsg,
                    parentError: res.error);
            }
        }
    }
}
