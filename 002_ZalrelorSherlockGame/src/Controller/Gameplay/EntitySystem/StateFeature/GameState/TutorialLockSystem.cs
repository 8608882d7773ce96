/*
 * Drives a tutorial lock on the game state entity and on Playing or PassiveBoosters intent
 * entities. Handlers on the Tutorial group enable the lock while the tutorial entity has a step in
 * progress, and disable it when the step ends or the Tutorial component is removed. SetLockEnabled
 * receives each decision, and SetLocked writes isTutorialLock on an entity of the group returned
 * by GetGroup.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using Entitas;
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.GameState {
    /// <summary>
    /// Блокировка в зависимости от состояния обучения.
    /// </summary>
    public class TutorialLockSystem : LockSystem<StateEntity>, ITutorialLockSystem {
        private StateContext _stateContext;
        private IGroup<StateEntity> _tutorialGroup;

        public TutorialLockSystem([NotNull] StateContext stateContext) : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext))) {
            _stateContext = stateContext;
        }

        protected override void OnInitialize() {
            base.OnInitialize();
            var group = _stateContext.GetGroup(StateMatcher.AnyOf(
                StateMatcher.Tutorial
            ));

            group.OnEntityAdded += EnableLockOnEvent;
            group.OnEntityUpdated += EnableLockOnEvent;
            group.OnEntityRemoved += DisableLockOnEvent;

            _tutorialGroup = group;

            // Starts unlocked; only a tutorial event can enable the lock.
            SetLockEnabled(false);
        }

        /// <summary>
        /// Unsubscribes the three handlers added in OnInitialize, so the group no longer calls into
        /// this system after teardown.
        /// </summary>
        protected override void DoTearDown() {
            base.DoTearDown();

            var group = _tutorialGroup;
            group.OnEntityAdded -= EnableLockOnEvent;
            group.OnEntityUpdated -= EnableLockOnEvent;
            group.OnEntityRemoved -= DisableLockOnEvent;
        }

        protected override IGroup<StateEntity> GetGroup(IContext<StateEntity> context) {
            return context.GetGroup(StateMatcher.AnyOf(
                StateMatcher.GameState,
                StateMatcher.PlayingGameStateIntent,
                StateMatcher.PassiveBoostersGameStateIntent
            ));
        }

        protected override void SetLocked(StateEntity element, IComponent component, bool value) {
            element.isTutorialLock = value;
        }

        private void EnableLockOnEvent(IGroup<StateEntity> group, StateEntity entity, int index, IComponent component) {
            // Reads the entity's current Tutorial component, not the event's component. A step
            // that is not in progress turns the lock off.
            var enable = entity.hasTutorial && entity.tutorial.isStepInProgress;
            SetLockEnabled(enable);
        }

        /// <summary>
        /// The tutorial entity leaving the group always unlocks.
        /// </summary>
        private void DisableLockOnEvent(IGroup<StateEntity> group, StateEntity entity, int index, IComponent component) {
            SetLockEnabled(false);
        }

        /// <summary>
        /// The update event has its own signature, so this overload forwards the new component to
        /// the handler used for added entities.
        /// </summary>
        private void EnableLockOnEvent(IGroup<StateEntity> group, StateEntity entity, int index, IComponent previousComponent, IComponent newComponent) {
            EnableLockOnEvent(group, entity, index, newComponent);
        }
    }
}
