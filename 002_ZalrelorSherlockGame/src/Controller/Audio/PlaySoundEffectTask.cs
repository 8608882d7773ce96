/*
 * Plays one sound effect to its end as a task. Execution maps the effect to an asset and runs the
 * audio controller's create-player task as a child. When that child yields a player, the task
 * keeps it, subscribes to its PlayingCompleted event and starts playback. The task succeeds only
 * when playback ends. Pause and Resume act on the player once it exists, an interrupt stops it,
 * completion unsubscribes from the event, and dispose disposes the player.
 */
using System;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Resources;
using JetBrains.Annotations;

using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Audio
{
    public class PlaySoundEffectTask : AudioTask, IPlaySoundEffect, IManagedAudio
    {
        #region fields

        private IAudioController _audioController;

        private SoundEffect _soundEffect;

        /// <summary>
        /// This task owns the player and disposes it in DoManagedDispose.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        private IAudioPlayer _player;

        #endregion

        #region ctor

        public PlaySoundEffectTask([NotNull] IAudioController audioController)
        {
            if (audioController == null)
            {
                throw new ArgumentNullException(nameof(audioController));
            }

            _audioController = audioController;
        }

        #endregion

        #region public

        public void Setup(SoundEffect soundEffect)
        {
            _soundEffect = soundEffect;

            SetupComplete();
        }

        /// <summary>
        /// Before the player has been created, Pause and Resume do nothing.
        /// </summary>
        public void Pause()
        {
            _player?.Pause();
        }

        public void Resume()
        {
            _player?.Resume();
        }

        #endregion

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                var asset = Asset.SoundEffect(_soundEffect);

                var task = _audioController.CreateAudioPlayer(asset, AudioPlayerType.Sound);
                ExecuteChildTask(task, OnCreateComplete);
            }
        }

        protected override void DoInterrupt()
        {
            _player?.Stop();
        }

        /// <summary>
        /// Unsubscribing here stops a finished task from receiving further PlayingCompleted events
        /// from its player.
        /// </summary>
        protected override void OnComplete()
        {
            if (_player != null)
            {
                _player.PlayingCompleted -= OnPlayingCompleted;
            }

            base.OnComplete();
        }

        protected override void DoManagedDispose()
        {
            _audioController = null;
            _soundEffect = SoundEffect.None;

            _player?.Dispose();
            _player = null;
        }

        #region private

        /// <summary>
        /// Results that arrive after the task has left its working phase are ignored, so an
        /// interrupted task never starts playback.
        /// </summary>
        private void OnCreateComplete(ITaskResult<ITask<IAudioPlayer>, IAudioPlayer> res)
        {
            if (!isWorkingPhase)
                return;

            if (res.error == null)
            {
                var player = res.data;
                // A child that reports success but returns a null player is still treated as a
                // failure.
                if (player != null)
                {
                    _player = player;
                    _player.PlayingCompleted += OnPlayingCompleted;
                    _player.Play();
                }
                else
                {
                    FailWith(AudioErrorCode.PLAY_SOUND_EFFECT_FAILED, "Create player task completed successfully, but audio player is null", Lang.audioErrorPlaySoundEffectFailedMsg);
                }
            }
            else
            {
                FailWith(AudioErrorCode.CREATE_AUDIO_PLAYER_FAILED, "Play sound effect (asset <" + _soundEffect + ">) failed", Lang.audioErrorPlaySoundEffectFailedMsg, res.error);
            }
        }

        /// <summary>
        /// Success is tied to the end of playback, not to its start.
        /// </summary>
        private void OnPlayingCompleted(object sender, EventArgs args)
        {
            if (!isWorkingPhase)
                return;

            Succeed();
        }

        #endregion
    }
}
