/*
 * Keeps the OutOfMovesLocked flag on out-of-moves state entities in step with whether any AddBonus
 * or AddMoves animation entity exists. It works only through group events subscribed in the
 * constructor and has no Execute step. TearDown removes the subscriptions. State entities that
 * appear during an animation are locked at once. All of them are locked when the first animation
 * appears and unlocked when the last one goes.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Moves
{
    public class LockLeaveOutOfMovesStateSystem : ILockLeaveOutOfMovesStateSystem
    {
        private readonly IGroup<StateEntity> _stateGroup;
        private readonly IGroup<AnimationEntity> _animationGroup;
        /// <summary>
        /// Reused list that receives the state group's entities when all of them are locked or
        /// unlocked.
        /// </summary>
        private readonly List<StateEntity> _stateBuffer;

        public LockLeaveOutOfMovesStateSystem([NotNull] StateContext stateContext,
                                              [NotNull] AnimationContext animationContext)
        {
            if (stateContext == null)
                throw new ArgumentNullException(nameof(stateContext));
            if (animationContext == null)
                throw new ArgumentNullException(nameof(animationContext));

            _animationGroup = animationContext.GetAnimationGroupById(
                    AnimationId.AddBonus,
                    AnimationId.AddMoves);
            _stateGroup = stateContext.GetGroup(StateMatcher.OutOfMoves);

            _stateGroup.OnEntityAdded += OnStateEntityAdded;
            _stateGroup.OnEntityRemoved += OnStateEntityRemoved;

            _stateBuffer = new List<StateEntity>();

            _animationGroup.OnEntityAdded += OnAnimationAdded;
            _animationGroup.OnEntityRemoved += OnAnimationRemoved;
        }

        public void TearDown()
        {
            _animationGroup.OnEntityAdded -= OnAnimationAdded;
            _animationGroup.OnEntityRemoved -= OnAnimationRemoved;

            _stateGroup.OnEntityAdded -= OnStateEntityAdded;
            _stateGroup.OnEntityRemoved -= OnStateEntityRemoved;
        }

        /// <summary>
        /// In Entitas, replacing OutOfMoves on a member fires a removal and then an addition. The
        /// lock is therefore cleared by the removal handler and set again here if an animation is
        /// still present.
        /// </summary>
        private void OnStateEntityAdded(IGroup<StateEntity> group,
                                        StateEntity entity,
                                        int index,
                                        IComponent component)
        {
            if (_animationGroup.count > 0)
                SetLocked(entity, true);
        }

        private void OnStateEntityRemoved(IGroup<StateEntity> group,
                                          StateEntity entity,
                                          int index,
                                          IComponent component)
        {
            // The entity may be leaving the group because it is being destroyed; SetLocked skips
            // it in that case.
            SetLocked(entity, false);
        }

        private void OnAnimationAdded(IGroup<AnimationEntity> group,
                                      AnimationEntity entity,
                                      int index,
                                      IComponent component)
        {
            // Only the transition from 0 to 1 animation locks; for example, going from 1 to 2 does
            // nothing because the entities are already locked.
            if (_animationGroup.count == 1)
                SetLocked(true);
        }

        private void OnAnimationRemoved(IGroup<AnimationEntity> group,
                                        AnimationEntity entity,
                                        int index,
                                        IComponent component)
        {
            // Unlocks only when the last animation has gone, for example from 1 to 0, not from 2
            // to 1.
            if (_animationGroup.count <= 0)
                SetLocked(false);
        }

        private void SetLocked(bool locked)
        {
            var entities = _stateGroup.GetEntities(_stateBuffer);
            var l = entities.Count;
            for (var i = 0; i < l; i++)
                SetLocked(entities[i], locked);
        }

        private void SetLocked(StateEntity entity, bool locked)
        {
            // Entitas rejects component changes on an entity that is no longer enabled, as when it
            // is being destroyed.
            if (entity.isEnabled)
                entity.isOutOfMovesLocked = locked;
        }
    }
}
