/*
 * Starts the background soundtrack as a task. It builds the soundtrack asset from the location
 * flag and has the audio controller create a Music player as a child task. It then turns on
 * looping and fade, starts playback and succeeds at once. Unlike PlaySoundEffectTask, it keeps no
 * reference to the player and does not wait for playback to end, so interrupting or disposing the
 * task does not touch the music.
 */
using System;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Resources;
using JetBrains.Annotations;

using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Audio
{
    public class StartSoundtrackTask : AudioTask
    {
        #region fields

        private IAudioController _audioController;

        /// <summary>
        /// Held only so trace and error messages can name the asset.
        /// </summary>
        private IAsset _asset;

        private bool _isLocation;

        #endregion

        #region ctor

        public StartSoundtrackTask([NotNull] IAudioController audioController)
        {
            if (audioController == null)
            {
                throw new ArgumentNullException(nameof(audioController));
            }

            _audioController = audioController;
        }

        #endregion

        #region public

        public void Setup(bool isLocation)
        {
            _isLocation = isLocation;
            SetupComplete();
        }

        #endregion

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                // Only _isLocation varies between calls; the first argument is fixed.
                var asset = Asset.Soundtrack(1, _isLocation);
                _asset = asset;
                var task = _audioController.CreateAudioPlayer(asset, AudioPlayerType.Music);
                ExecuteChildTask(task, OnCreateComplete);
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _audioController = null;
            _isLocation = false;
        }

        #region private

        /// <summary>
        /// Results that arrive after the task has left its working phase are ignored.
        /// </summary>
        private void OnCreateComplete(ITaskResult<ITask<IAudioPlayer>, IAudioPlayer> res)
        {
            if (!isWorkingPhase)
                return;

            if (res.error == null)
            {
                var player = res.data;
                if (player != null)
                {
                    Trace("Play soundtrack: " + _asset);

                    // Looping and fade are set before Play so they apply from the start of
                    // playback.
                    player.isLooped = true;
                    player.isWithFade = true;
                    player.Play();
                    Succeed();
                }
                else
                {
                    FailWith(AudioErrorCode.START_SOUNDTRACK_FAILED, "Create player task completed successfully, but audio player is null", Lang.audioErrorStartPlayingMusicFailedMsg);
                }
            }
            else
            {
                FailWith(AudioErrorCode.CREATE_AUDIO_PLAYER_FAILED, "Start playing location soundtrack failed. Asset: " + _asset, Lang.audioErrorStartPlayingMusicFailedMsg, res.error);
            }
        }

        #endregion
    }
}
