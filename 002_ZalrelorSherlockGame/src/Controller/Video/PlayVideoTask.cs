/*
 * Plays an already loaded IVideoPlayer on the UI camera and finishes with that player as its
 * result. DoExecute shows the video cover, stops the soundtrack, points the player at the UI
 * camera, subscribes to its end and error events, keeps the screen awake and starts playback. The
 * end event succeeds the task and the error event fails it. OnComplete undoes each of these steps.
 */
using Lang = Zalrelor.Sherlock.Game.Controller.Localization.Generated.Lang;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.View.Camera;
using JetBrains.Annotations;
using System;
using Zalrelor.UnityCoreLib.Core.Error;

namespace Zalrelor.Sherlock.Game.Controller.Video
{
    public class PlayVideoTask : VideoTask<IVideoPlayer>
    {
        IVideoPlayer _videoPlayer;

        IUIController _uiController;
        IAudioController _audioController;
        IScreenManager _screenManager;

        public PlayVideoTask([NotNull] IUIController uiController, [NotNull] IAudioController audioController,
		    [NotNull] IScreenManager screenManager)
        {
            if (uiController == null) throw new ArgumentNullException(nameof(uiController));
            if (audioController == null) throw new ArgumentNullException(nameof(audioController));
            if (screenManager == null) throw new ArgumentNullException(nameof(screenManager));

            _uiController = uiController;
            _audioController = audioController;
            _screenManager = screenManager;
        }

        public void Setup(IVideoPlayer videoPlayer)
        {
            if (videoPlayer == null) throw new ArgumentNullException(nameof(videoPlayer));

            _videoPlayer = videoPlayer;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                // The null-conditional covers the whole chain, so with no UI view nothing is shown
                // and the camera below is null too, ending in CAMERA_IS_REQUIRED.
                _uiController.uiView?.videoCover.Show();

                var camera = _uiController.uiView?.uiCamera;
                if (camera != null)
                {
					_audioController.StopSoundtrack();

                    // The player draws onto this camera; players from UnityVideoManager render to
                    // the camera near plane.
                    _videoPlayer.camera = camera;

                    // Both handlers are removed again in OnComplete through
                    // UnsubscribeVideoPlayerEvents.
                    _videoPlayer.AddLoopPointReachedHandler(OnPlayingComplete);
                    _videoPlayer.AddErrorReceivedHandler(OnPlayingFailed);

                    // Keeps the device from sleeping during playback; OnComplete restores the
                    // system setting.
                    _screenManager.sleepTimeoutSeconds = UnityEngine.SleepTimeout.NeverSleep;
                    try
                    {
                        _videoPlayer.Play();
                    }
                    catch (Exception ex)
                    {
                        // An exception thrown synchronously by Play fails the task here; errors
                        // reported later arrive through OnPlayingFailed.
                        FailWithException(VideoErrorCode.PLAYING_VIDEO_FAILED, "Video can't be playing",
                            Lang.videoErrorPlayingFailedMsg, ex);
                    }
                }
                else
                {
                    FailWith(VideoErrorCode.CAMERA_IS_REQUIRED, "No camera to play video",
                        Lang.videoErrorPlayingFailedMsg);
                }
            }
        }

		protected override void OnComplete()
		{
			base.OnComplete();

            UnsubscribeVideoPlayerEvents(_videoPlayer);

			// The player is stopped and detached from the camera but not disposed; PlayIntroTask,
			// for one, disposes it through the video manager.
			_videoPlayer.Stop();
            _videoPlayer.camera = null;

			_uiController.uiView?.videoCover.Hide();
            _audioController.RestartSoundtrackIfExist();

			_screenManager.ResetSleepTimeoutToSystemSettings();
		}

		protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _videoPlayer = null;
            _uiController = null;
			_audioController = null;
			_screenManager = null;
        }

        private void OnPlayingComplete(IVideoPlayer videoPlayer)
        {
            if (!isWorkingPhase)
                return;

            // Reaching the loop point ends the task; players from UnityVideoManager do not loop,
            // so for them this is the end of the clip.
            Succeed(videoPlayer);
        }

        private void OnPlayingFailed(IVideoPlayer videoPlayer, string error)
        {
            if (!isWorkingPhase)
                return;

            // The player reports its error as a plain string, which FailWithVideoPlayerError
            // stores as parentError in the error data.
            FailWithVideoPlayerError(VideoErrorCode.PLAYING_VIDEO_FAILED, "Video playing failed with error " + error,
                Lang.videoErrorPlayingFailedMsg, error);
        }

        private void UnsubscribeVideoPlayerEvents(IVideoPlayer player)
        {
            player.RemoveLoopPointReachedHandler(OnPlayingComplete);
            player.RemoveErrorReceivedHandler(OnPlayingFailed);
        }
    }
}
