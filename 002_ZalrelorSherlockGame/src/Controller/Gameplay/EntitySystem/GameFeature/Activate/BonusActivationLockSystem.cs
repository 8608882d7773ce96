/*
 * Keeps the StateContext flag isBonusActivationLocked in step with three groups: the field-idle
 * group, entities with a bonus-move activation intent, and TurningBonus animations. Each add or
 * remove event on the intent and animation groups calls UpdateLockState, and so does the SetLocked
 * override. UpdateLockState rebuilds the flag from the current group counts instead of tracking
 * changes, so the order in which events arrive does not matter. DoTearDown removes the handlers
 * that the constructor subscribed.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    /// <summary>
    /// Система блокировки поведения во время активации бонусных ходов.
    /// </summary>
    public class BonusActivationLockSystem : LockSystem<GameEntity>, IBonusActivationLockSystem
    {
#region BasicComponents
        private StateContext _stateContext;
#endregion

#region ShortlyBasicComponents
        /// <summary>
        /// Assigned only in GetGroup. UpdateLockState reads its count, so GetGroup must have run
        /// before any group event leads to a recompute.
        /// </summary>
        private Entitas.IGroup<GameEntity> _idleGroup;
        private Entitas.IGroup<GameEntity> _intentGroup;
        private Entitas.IGroup<AnimationEntity> _animationGroup;
#endregion

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public BonusActivationLockSystem([JetBrains.Annotations.NotNull] GameContext gameContext,
            [JetBrains.Annotations.NotNull] StateContext stateContext,
            [JetBrains.Annotations.NotNull] AnimationContext animationContext) : base(gameContext)
        {
            _stateContext = stateContext ?? throw new ArgumentNullException(nameof(stateContext));
            if (animationContext == null)
            {
                throw new ArgumentNullException(nameof(animationContext));
            }

            // The intent group is kept in a field so that DoTearDown can unsubscribe from it and
            // UpdateLockState can read its count.
            var intentGroup = gameContext.GetGroup(GameMatcher.BonusMoveActivationIntent);
            intentGroup.OnEntityAdded += OnIntentEntityAddedEventHandler;
            intentGroup.OnEntityRemoved += OnIntentEntityRemovedEventHandler;
            _intentGroup = intentGroup;

            // Any TurningBonus animation, whichever game entity it belongs to, counts toward the
            // lock.
            _animationGroup = animationContext.GetAnimationGroupById(AnimationId.TurningBonus);
            _animationGroup.OnEntityAdded += OnAnimationAddedEventHandler;
            _animationGroup.OnEntityRemoved += OnAnimationRemovedEventHandler;
        }

        /// <inheritdoc />
        protected override Entitas.IGroup<GameEntity> GetGroup(Entitas.IContext<GameEntity> context)
        {
            // Stores the group as a side effect, so UpdateLockState can read the idle count.
            return _idleGroup = context.GetGroup(GameMatcher.FieldIdle);
        }

        /// <inheritdoc />
        protected override void SetLocked(GameEntity element, Entitas.IComponent component, bool value)
        {
            // The element, component and value are ignored; the whole lock state is recomputed
            // from the group counts.
            UpdateLockState();
        }

        /// <inheritdoc />
        protected override void DoTearDown()
        {
            // Base teardown runs first, then the handlers added in the constructor are removed.
            base.DoTearDown();

            _intentGroup.OnEntityAdded -= OnIntentEntityAddedEventHandler;
            _intentGroup.OnEntityRemoved -= OnIntentEntityRemovedEventHandler;

            _animationGroup.OnEntityAdded -= OnAnimationAddedEventHandler;
            _animationGroup.OnEntityRemoved -= OnAnimationRemovedEventHandler;
        }

        private void OnIntentEntityAddedEventHandler(Entitas.IGroup<GameEntity> group, GameEntity entity, int index,
            Entitas.IComponent component)
        {
            UpdateLockState();
        }

        private void OnIntentEntityRemovedEventHandler(Entitas.IGroup<GameEntity> group, GameEntity entity, int index,
            Entitas.IComponent component)
        {
            UpdateLockState();
        }

        private void OnAnimationAddedEventHandler(Entitas.IGroup<AnimationEntity> group, AnimationEntity entity,
            int index,
            Entitas.IComponent component)
        {
            UpdateLockState();
        }

        private void OnAnimationRemovedEventHandler(Entitas.IGroup<AnimationEntity> group, AnimationEntity entity,
            int index,
            Entitas.IComponent component)
        {
            UpdateLockState();
        }

        /// <summary>
        /// Worked example: idle count 1, intents 0, animations 0 gives locked = false. An idle
        /// count of 0 makes it true whatever the other two counts are.
        /// </summary>
        private void UpdateLockState()
        {
            var hasIntent = _intentGroup.count > 0;
            var idle = _idleGroup.count > 0;
            var hasAnimations = _animationGroup.count > 0;
            // The lock is held while the field is busy, while any bonus-move intent is pending, or
            // while any turning animation plays.
            _stateContext.isBonusActivationLocked = !idle || hasIntent || hasAnimations;
        }
    }
}
