/*
 * Wraps a sound-effect playback task together with the id of the view entity it belongs to, so the
 * play system can find that entity when the sound finishes. Setup must be called before execution.
 * DoExecute runs the wrapped task as a child and completes with an audio error code if it fails.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sound {
    public class GameplaySoundEffect : GameTaskBase, IGameplaySoundEffect {
        private IPlaySoundEffect _audioTask;
        private int _entityId;

        public int entityId {
            get { return _entityId; }
        }

        public void Setup(IPlaySoundEffect audioTask, int soundEntityId) {
            if (audioTask == null) throw new ArgumentNullException("audioTask");
            // A negative id is refused here because -1 is the value DoManagedDispose leaves
            // behind.
            if (soundEntityId < 0) throw new ArgumentOutOfRangeException("soundEntityId");

            _audioTask = audioTask;
            _entityId = soundEntityId;

            SetupComplete();
        }

        public void Pause() {
            // Pause and Resume do nothing outside the working phase, so calls made outside it are
            // ignored.
            if (!isWorkingPhase) return;

            _audioTask?.Pause();
        }

        public void Resume() {
            if (!isWorkingPhase) return;

            _audioTask?.Resume();
        }

        #region GameTaskBase

        protected override void DoExecute() {
            if (!CheckIsSetupCompletedOrFail()) return;

            ExecuteChildTaskAndComplete(_audioTask, AudioErrorCode.PLAY_SOUND_EFFECT_FAILED, "Failed to play sound effect",
                Lang.audioErrorPlaySoundEffectFailedMsg, AudioErrorCode.domain);
        }

        protected override void DoInterrupt() {
        }

        protected override void DoManagedDispose() {
            _audioTask = null;
            _entityId = -1;
        }

        #endregion
    }
}
