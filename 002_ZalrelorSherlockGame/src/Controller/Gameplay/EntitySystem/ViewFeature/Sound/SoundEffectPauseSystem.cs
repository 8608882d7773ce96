/*
 * Pauses and resumes gameplay sound effects in step with the gameplay pause state. An entity
 * entering the GameplayPause group pauses every non-destroyed sound entity, and an entity leaving
 * it resumes them. While paused, a handler on the sound group also pauses each sound that appears
 * during the pause. That handler is removed on resume and in TearDown.
 */
using System;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sound {
    public class SoundEffectPauseSystem : SystemBase, ISoundEffectPauseSystem {
        private IGroup<ViewEntity> _playingSoundList;
        private IGroup<StateEntity> _pauseGroup;

        
        public SoundEffectPauseSystem([NotNull] StateContext stateContext, [NotNull] ViewContext viewContext) {
            if (stateContext == null) throw new ArgumentNullException("stateContext");
            if (viewContext == null) throw new ArgumentNullException("viewContext");
            // Both groups are built in the constructor, so TearDown can detach handlers even if no
            // pause ever happened.
            _playingSoundList = viewContext.GetGroup(ViewMatcher.AllOf(ViewMatcher.GameplaySoundEffect).NoneOf(ViewMatcher.Destroyed));
            _pauseGroup = stateContext.GetGroup(StateMatcher.GameplayPause);
        }
        
        public void Initialize() {
            var pauseGroup = _pauseGroup;
            pauseGroup.OnEntityAdded += OnPauseAdded;
            pauseGroup.OnEntityRemoved += OnPauseRemoved;
        }

        public void TearDown() {
            _playingSoundList.OnEntityAdded -= OnAddSoundOnPause;
            
            var pauseGroup = _pauseGroup;
            pauseGroup.OnEntityAdded -= OnPauseAdded;
            pauseGroup.OnEntityRemoved -= OnPauseRemoved;
        }

        private void OnPauseRemoved(IGroup<StateEntity> @group, StateEntity entity, int index,
            IComponent component) {
            // Any pause entity leaving the group resumes all sounds.
            OnGameResume();
        }

        private void OnPauseAdded(IGroup<StateEntity> @group, StateEntity entity, int index,
            IComponent component) {
            OnGamePaused();
        }

        private void OnGamePaused() {
            UpdateStateAllSound();
            var playingSoundList = _playingSoundList;
            // Removing before adding keeps the handler attached only once if a second pause entity
            // is added while already paused.
            playingSoundList.OnEntityAdded -= OnAddSoundOnPause;
            playingSoundList.OnEntityAdded += OnAddSoundOnPause;
        }

        private void OnGameResume() {
            UpdateStateAllSound(false);
            _playingSoundList.OnEntityAdded -= OnAddSoundOnPause;
        }

        private void UpdateStateAllSound(bool pause = true) {
            var entities = _playingSoundList.GetEntities();
            for (int i = 0, iMax = entities.Length; i < iMax; i++) {
                // The sound reference may be null, in which case that entity is skipped.
                var sound = entities[i].gameplaySoundEffect.sound;
                if (pause) {
                    sound?.Pause();
                } else {
                    sound?.Resume();
                }
            }
        }

        private void OnAddSoundOnPause(IGroup<ViewEntity> group, ViewEntity entity, int index,
            IComponent component) {
            // Sounds that enter the group while paused are paused at once, so they do not play
            // through the pause.
            entity.gameplaySoundEffect.sound?.Pause();
        }
    }
}
