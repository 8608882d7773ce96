/*
 * Keeps entities locked while a standard-lock animation that lists them is alive. For each
 * animation entity, SetLocked writes isAnimationLocked on the game, state and view entities whose
 * ids the animation component lists. Locking always applies. Unlocking an id is skipped while
 * another animation in the cached group still lists it with useStandardLock set; that group leaves
 * out EarlyUnlock and Destroyed entities. GetGroup must run before SetLocked, because the unlock
 * checks read the group it caches. One list buffer is reused by every group query.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Animation
{
    public class AnimationLockSystem : LockSystem<AnimationEntity>, IAnimationLockSystem
    {
        private GameContext _gameContext;
        private StateContext _stateContext;
        private ViewContext _viewContext;
        /// <summary>
        /// Reused by every GetEntities call in the three lookup methods, so its contents are only
        /// valid until the next query.
        /// </summary>
        private List<AnimationEntity> _buffer;
        /// <summary>
        /// Set as a side effect of GetGroup and null until then.
        /// </summary>
        private IGroup<AnimationEntity> _animationGroup;

        public AnimationLockSystem(
            [NotNull] AnimationContext animationContext,
            [NotNull] GameContext gameContext,
            [NotNull] StateContext stateContext,
            [NotNull] ViewContext viewContext) : base(animationContext ?? throw new ArgumentNullException(nameof(animationContext)))
        {
            _gameContext = gameContext ?? throw new ArgumentNullException(nameof(gameContext));
            _stateContext = stateContext ?? throw new ArgumentNullException(nameof(stateContext));
            _viewContext = viewContext ?? throw new ArgumentNullException(nameof(viewContext));
            _buffer = new List<AnimationEntity>();
        }

        protected override IGroup<AnimationEntity> GetGroup(IContext<AnimationEntity> context)
        {
            // Animations flagged EarlyUnlock or Destroyed are left out, so they no longer keep
            // shared ids locked when another animation releases them.
            return _animationGroup = context.GetGroup(
                AnimationMatcher.AllOf(AnimationMatcher.Animation)
                                .NoneOf(AnimationMatcher.EarlyUnlock, AnimationMatcher.Destroyed));
        }

        protected override void SetLocked(AnimationEntity animationEntity, IComponent component, bool value)
        {
            // Falls back to the component passed in when the entity no longer has an animation
            // component, so its ids can still be resolved.
            var animationComponent = animationEntity.hasAnimation
                ? animationEntity.animation
                : component as AnimationComponent;
            // Animations without useStandardLock never change the lock flags here.
            if (animationComponent != null && animationComponent.useStandardLock)
            {
                var buffer = _buffer;
                var animationGroup = _animationGroup;

                var gameEntityIds = animationComponent.gameEntityIds;
                if (gameEntityIds != null)
                {
                    var gameContext = _gameContext;
                    for (int i = 0, count = gameEntityIds.Length; i < count; i++)
                    {
                        var entityId = gameEntityIds[i];
                        var entity = gameContext.GetEntityWithId(entityId);
                        // Missing or disabled entities are skipped. When value is false, the flag
                        // is cleared only if no animation in the group still lists the id.
                        // Example: animation A lists game ids [5, 7] and B lists [7]. Unlocking A
                        // clears entity 5 but leaves entity 7 locked until B is no longer listed.
                        if (entity != null && entity.isEnabled &&
                            (value || !IsGameEntityLockedByAnimation(animationGroup, buffer, entityId)))
                        {
                            entity.isAnimationLocked = value;
                        }
                    }
                }

                var stateEntityIds = animationComponent.stateEntityIds;
                if (stateEntityIds != null)
                {
                    var stateContext = _stateContext;
                    for (int i = 0, count = stateEntityIds.Length; i < count; i++)
                    {
                        var entityId = stateEntityIds[i];
                        var entity = stateContext.GetEntityWithId(entityId);
                        // Same rule as for game entities, checked against stateEntityIds.
                        if (entity != null && entity.isEnabled &&
                            (value || !IsStateEntityLockedByAnimation(animationGroup, buffer, entityId)))
                        {
                            entity.isAnimationLocked = value;
                        }
                    }
                }

                var viewEntityIds = animationComponent.viewEntityIds;
                if (viewEntityIds != null)
                {
                    var viewContext = _viewContext;
                    for (int i = 0, count = viewEntityIds.Length; i < count; i++)
                    {
                        var entityId = viewEntityIds[i];
                        var entity = viewContext.GetEntityWithId(entityId);
                        // Same rule again, checked against viewEntityIds.
                        if (entity != null && entity.isEnabled &&
                            (value || !IsViewEntityLockedByAnimation(animationGroup, buffer, entityId)))
                        {
                            entity.isAnimationLocked = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refills the buffer with the group's current entities and returns true at the first
        /// standard-lock animation whose gameEntityIds contain the id. It returns false for an
        /// empty group or when no list holds the id.
        /// </summary>
        private bool IsGameEntityLockedByAnimation(
            IGroup<AnimationEntity> group, List<AnimationEntity> buffer, int entityId)
        {
            var entities = group.GetEntities(buffer);
            for (int i = 0, count = entities.Count; i < count; i++)
            {
                var animationComponent = entities[i]?.animation;
                var gameEntityIds = animationComponent != null && animationComponent.useStandardLock
                    ? animationComponent.gameEntityIds
                    : null;
                if (gameEntityIds != null && gameEntityIds.Contains(entityId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same search as the game variant, over stateEntityIds.
        /// </summary>
        private bool IsStateEntityLockedByAnimation(
            IGroup<AnimationEntity> group, List<AnimationEntity> buffer, int entityId)
        {
            var entities = group.GetEntities(buffer);
            for (int i = 0, count = entities.Count; i < count; i++)
            {
                var animationComponent = entities[i]?.animation;
                var stateEntityIds = animationComponent != null && animationComponent.useStandardLock
                    ? animationComponent.stateEntityIds
                    : null;
                if (stateEntityIds != null && stateEntityIds.Contains(entityId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same search as the game variant, over viewEntityIds.
        /// </summary>
        private bool IsViewEntityLockedByAnimation(
            IGroup<AnimationEntity> group, List<AnimationEntity> buffer, int entityId)
        {
            var entities = group.GetEntities(buffer);
            for (int i = 0, count = entities.Count; i < count; i++)
            {
                var animationComponent = entities[i]?.animation;
                var viewEntityIds = animationComponent != null && animationComponent.useStandardLock
                    ? animationComponent.viewEntityIds
                    : null;
                if (viewEntityIds != null && viewEntityIds.Contains(entityId))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
