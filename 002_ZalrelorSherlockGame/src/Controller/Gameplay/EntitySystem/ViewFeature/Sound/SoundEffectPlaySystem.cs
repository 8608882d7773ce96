/*
 * Starts playback for view entities that request a sound effect and destroys them when playback
 * ends. Each new PlaySoundEffect entity gets a GameplaySoundEffect task from the factory, stored
 * on the entity and run through a shared TaskHolder with OnSoundComplete as callback. A per-effect
 * count limits how many of the same effect start in one batch; extra requests and requests for
 * None are destroyed instead of played. TearDown interrupts running tasks, and Dispose releases
 * the holder and references.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sound {
    public class SoundEffectPlaySystem : ReactiveSystemBase<ViewEntity>, ISoundEffectPlaySystem {
        private TaskHolder _holder;
        private IGameplaySoundFactory _soundFactory;
        private IGameplayErrorHandler _gameplayErrorHandler;
        private ViewContext _viewContext;
        /// <summary>
        /// Counts started sounds per effect within one Execute call only. It is emptied at the end
        /// of each call, so the limit is not checked against sounds started in earlier frames.
        /// </summary>
        private Dictionary<SoundEffect, int> _playingSounds;

        public SoundEffectPlaySystem(
            [NotNull] IGameplaySoundFactory soundFactory,
            [NotNull] IGameplayErrorHandler gameplayErrorHandler,
            [NotNull] ViewContext viewContext) : base(viewContext ?? throw new ArgumentNullException("viewContext")) {
            if (soundFactory == null) throw new ArgumentNullException("soundFactory");
            if (gameplayErrorHandler == null) throw new ArgumentNullException("gameplayErrorHandler");
            if (viewContext == null) throw new ArgumentNullException("viewContext");

            _viewContext = viewContext;
            _soundFactory = soundFactory;
            _gameplayErrorHandler = gameplayErrorHandler;
            _holder = new TaskHolder();
        }

        public void TearDown() {
            _holder?.Interrupt();
        }

        public void Dispose() {
            _holder?.Dispose();
            _holder = null;
            _soundFactory = null;
            _gameplayErrorHandler = null;
            _viewContext = null;
            _playingSounds = null;
        }


        #region ReactiveSystemBase

        protected override ICollector<ViewEntity> GetTrigger(IContext<ViewEntity> context) {
            return context.CreateCollector(
                ViewMatcher.AllOf(ViewMatcher.PlaySoundEffect).NoneOf(ViewMatcher.Destroyed,
                    ViewMatcher.GameplaySoundEffect));
        }

        protected override bool Filter(ViewEntity entity) {
            // Repeats the trigger's conditions because an entity can change between being
            // collected and this call. An entity that already has GameplaySoundEffect is not
            // started again.
            return entity.hasPlaySoundEffect && !entity.hasGameplaySoundEffect && !entity.isDestroyed;
        }

        protected override void Execute(List<ViewEntity> entities) {
            var soundFactory = _soundFactory;
            var holder = _holder;
            var count = entities.Count;
            if (count > 0) {
                if (_playingSounds == null) {
                    _playingSounds = new Dictionary<SoundEffect, int>();
                }

                for (int i = 0; i < count; i++) {
                    var entity = entities[i];
                    SoundEffect soundEffect;
                    if (CheckIfCanPlayOrDestroy(entity, out soundEffect)) {
                        var gameplayAudioTask = soundFactory.CreateGameplaySoundEffect(soundEffect,
                            entity.GetId());

                        // The task is attached before it runs, which also makes the entity stop
                        // matching this system's trigger.
                        entity.AddGameplaySoundEffect(gameplayAudioTask);

                        holder.Execute(gameplayAudioTask,
                            OnSoundComplete);
                    }
                }
            }

            _playingSounds.Clear();
        }

        /// <summary>
        /// A limit of 0 means unlimited. Example with a limit of 2 and three requests for the same
        /// effect in one batch: the first finds count 0 and stores 1, and the second finds 1 and
        /// raises it to 2. The third finds 2; since 2 &lt;= 2, it is marked destroyed and false is
        /// returned.
        /// </summary>
        private bool CheckIfCanPlayOrDestroy(ViewEntity entity, out SoundEffect soundEffect) {
            soundEffect = entity.playSoundEffect.effect;
            if (soundEffect != SoundEffect.None) {
                var maxCount = entity.playSoundEffect.runAtSameTimeLimit;
                var count = 0;
                if (_playingSounds.ContainsKey(soundEffect)) {
                    count = _playingSounds[soundEffect];
                }

                if (maxCount != 0 && maxCount <= count) {
                    entity.isDestroyed = true;
                    return false;
                }

                if (count == 0) {
                    _playingSounds.Add(soundEffect, 1);
                } else {
                    _playingSounds[soundEffect]++;
                }

                return true;
            } else {
                LogWarn("Not possible play SoundEffect.None, entity = " + entity);
                entity.isDestroyed = true;
                return false;
            }
        }

        /// <summary>
        /// Reports any error from the task, then finds the view entity by the id held in the
        /// finished GameplaySoundEffect and marks it destroyed, whether playback succeeded or
        /// failed. Results whose task is not a GameplaySoundEffect only have their error handled.
        /// </summary>
        private void OnSoundComplete(ITaskResult<ITask<object>, object> result) {
            if (result != null) {
                var gameplaySoundEffect = result.task as GameplaySoundEffect;

                var error = result.error;
                if (error != null) {
                    _gameplayErrorHandler?.HandleError(error);
                }

                if (gameplaySoundEffect != null) {
                    var entityId = gameplaySoundEffect.entityId;
                    var entity = _viewContext?.GetEntityWithId(entityId);
                    if (entity != null) {
                        entity.isDestroyed = true;
                    } else {
                        this.LogWarn($"Entity of sound effect not found, entityId = {entityId}");
                    }
                }
            } else {
                LogWarn("OnSoundComplete result is null!");
            }
        }

        #endregion        
    }
}
