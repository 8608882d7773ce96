/*
 * Plays the intro video once per player and records that it was shown. After Setup, DoExecute
 * succeeds at once if the current player's introShowed flag is set. Otherwise it runs a child task
 * that loads the clip as an IVideoPlayer, then a child play task from the video controller. It
 * then sets the flag, shows the main preloader and asks the game service to save the state. Any
 * failure along this chain ends the task with PLAYING_INTRO_FAILED or DISABLE_SHOW_INTRO_FAILED.
 */
using Lang = Zalrelor.Sherlock.Game.Controller.Localization.Generated.Lang;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using AssetType = Zalrelor.Sherlock.Game.Model.Resources.AssetType;
using IResult = Zalrelor.UnityCoreLib.Core.Result.IResult;
using System;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.View.UI.Preloader;

namespace Zalrelor.Sherlock.Game.Controller.Video
{
    public class PlayIntroTask : VideoTask
    {
        private IVideoController _videoController;
        private IResourceController _resourceController;
        private IUIController _uiController;
        private IVideoManager _videoManager;
        private IPlayerController _playerController;
        private IGameService _gameService;

        /// <summary>
        /// Per-run state: _asset and _clearAfterPlaying come from Setup, _player is filled only
        /// once loading succeeds, and _preloader only once the save request starts, so OnComplete
        /// and DoManagedDispose test them for null.
        /// </summary>
        IAsset _asset;
        bool _clearAfterPlaying;
        IVideoPlayer _player;
        IPreloaderView _preloader;

        public PlayIntroTask([NotNull] IVideoController videoController,
            [NotNull] IResourceController resourceController, [NotNull] IPlayerController playerController,
            [NotNull] IUIController uiController, [NotNull] IGameService gameService)
        {
            if (videoController == null) throw new ArgumentNullException(nameof(videoController));
            if (resourceController == null) throw new ArgumentNullException(nameof(resourceController));
            if (playerController == null) throw new ArgumentNullException(nameof(playerController));
            if (uiController == null) throw new ArgumentNullException(nameof(uiController));
            if (gameService == null) throw new ArgumentNullException(nameof(gameService));

            _videoController = videoController;
            _resourceController = resourceController;
            _playerController = playerController;
            _uiController = uiController;
            _gameService = gameService;
        }

        public void Setup([NotNull] IVideoManager videoManager, [NotNull] IAsset asset, bool clearAfterPlaying = false)
        {
            if (videoManager == null) throw new ArgumentNullException(nameof(videoManager));
            if (asset == null) throw new ArgumentNullException(nameof(asset));
            // The asset is later loaded as an IVideoPlayer, so any other asset type is rejected
            // here, before the task can run.
            if (asset.type != Game.Model.Resources.AssetType.VideoClip)
                throw new ArgumentException("Incorrect type of asset");

            _videoManager = videoManager;
            _asset = asset;
            _clearAfterPlaying = clearAfterPlaying;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                // A player who has already seen the intro gets an immediate success with no
                // loading, analytics or save request.
                if (!_playerController.current.introShowed)
                {
                    SAnalytics.app.VideoPlay(_asset.name);

                    var t = _resourceController.CreateLoadResource<IVideoPlayer>(_asset);
                    // OnLoadComplete continues the chain when the load child task finishes.
                    ExecuteChildTask(t, OnLoadComplete);
                }
                else
                {
                    Succeed();
                }
            }
        }

        protected override void OnComplete()
        {
            base.OnComplete();

            // _preloader is set only when OnPlayComplete shows it, so a task that ended before
            // that point has nothing to hide.
            if (_preloader != null)
                _uiController.HidePreloader(_preloader, this, GetReason("Task completed", nameof(OnComplete)));
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            // The loaded player and its cached clip are released only when Setup asked for it
            // (VideoController.CreatePlayIntro passes true) and loading actually produced a
            // player.
            if (_player != null && _clearAfterPlaying)
            {
                _videoManager?.DisposeVideoPlayer(_player);
                _resourceController?.ClearCachedResource(_asset);
            }

            _videoController = null;
            _resourceController = null;
            _playerController = null;
            _uiController = null;
            _gameService = null;

            _asset = null;
            _videoManager = null;
            _clearAfterPlaying = false;
            _player = null;
            _preloader = null;
        }

        private void OnLoadComplete(ITaskResult<ITask<IResource<IVideoPlayer>>, IResource<IVideoPlayer>> res)
        {
            // Results arriving when the task is no longer in its working phase are ignored, so a
            // late callback cannot succeed or fail the task again; the other callbacks follow the
            // same rule.
            if (!isWorkingPhase)
                return;

            if (res.error == null)
            {
                // A load with no error can still yield no player, which is treated as a failure
                // below.
                _player = res.data?.data;
                if (_player != null)
                {
                    var t = _videoController.CreatePlayVideo(_player);
                    ExecuteChildTask(t, OnPlayComplete);
                }
                else
                {
                    FailWith(VideoErrorCode.PLAYING_INTRO_FAILED, "Load intro complete, but player missed",
                        message: Lang.videoErrorPlayingIntroFailedMsg);
                }
            }
            else
            {
                FailWith(VideoErrorCode.PLAYING_INTRO_FAILED, "Intro video not loaded",
                    message: Lang.videoErrorPlayingIntroFailedMsg, parentError: res.error);
            }
        }

        private void OnPlayComplete(ITaskResult<ITask<IVideoPlayer>, IVideoPlayer> res)
        {
            if (!isWorkingPhase)
                return;

            if (res.error == null)
            {
                // The flag is set on the current player before the save request, so a later
                // DoExecute for this player skips the intro whatever the save result.
                _playerController.current.introShowed = true;
                SAnalytics.app.VideoViewed(_asset.name);

                // The preloader covers the wait for the save request; it is skipped if the UI view
                // or its main preloader is missing.
                _preloader = _uiController.uiView?.mainPreloader;
                if (_preloader != null)
                    _uiController.ShowPreloader(_preloader, this, GetReason("Save intro showed request", nameof(OnPlayComplete)));

                // The task ends in OnSaveIntroStateCompete, not here.
                _gameService.SetIntroShowed(OnSaveIntroStateCompete);
            }
            else
            {
                FailWith(VideoErrorCode.PLAYING_INTRO_FAILED, "Playing intro video failed",
                    message: Lang.videoErrorPlayingIntroFailedMsg, parentError: res.error);
            }
        }

        private void OnSaveIntroStateCompete(IResult res)
        {
            if (!isWorkingPhase)
                return;

            if (res.error == null)
            {
                Succeed();
            }
            else
            {
                // A failed save gets its own code, DISABLE_SHOW_INTRO_FAILED, distinct from the
                // playback failures above.
                FailWith(VideoErrorCode.DISABLE_SHOW_INTRO_FAILED, "Save player settings with disabled intro failed",
                    message: Lang.videoErrorDisableShowIntroFailedMsg, parentError: res.error);
            }
        }
    }
}
