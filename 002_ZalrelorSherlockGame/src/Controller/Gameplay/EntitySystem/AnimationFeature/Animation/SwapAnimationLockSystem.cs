/*
 * Sets isSwapIntentLocked on the game entities listed by animations of one AnimationId. The group
 * comes from GetAnimationGroupById for that id, and SetLocked writes the requested value to each
 * enabled game entity the animation lists. Unlike AnimationLockSystem, it ignores useStandardLock
 * and clears the flag without checking whether another animation still lists the entity.
 */
using System;
using JetBrains.Annotations;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Animation
{
    public class SwapAnimationLockSystem : LockSystem<AnimationEntity>, ISwapAnimationLockSystem
    {
        /// <summary>
        /// Kept so GetGroup can rebuild the same id-filtered group the constructor hands to the
        /// base.
        /// </summary>
        private AnimationId _animationId;

        private GameContext _gameContext;

        public SwapAnimationLockSystem([NotNull] GameContext gameContext,
            [NotNull] AnimationContext animationContext, AnimationId animationId) : base(
            animationContext.GetAnimationGroupById(animationId))
        {
            _gameContext = gameContext ?? throw new ArgumentNullException(nameof(gameContext));

            _animationId = animationId;
        }

        protected override IGroup<AnimationEntity> GetGroup(IContext<AnimationEntity> context)
        {
            return context.GetAnimationGroupById(_animationId);
        }

        protected override void SetLocked(AnimationEntity element, IComponent component, bool value)
        {
            var gameContext = _gameContext;

            // Without an animation component there are no ids to resolve, so the call does
            // nothing.
            if (element.hasAnimation)
            {
                var gameEntityIds = element.animation.gameEntityIds;
                if (gameEntityIds != null)
                {
                    for (int i = 0, count = gameEntityIds.Length; i < count; i++)
                    {
                        var entityId = gameEntityIds[i];
                        var entity = gameContext.GetEntityWithId(entityId);
                        if (entity != null && entity.isEnabled)
                        {
                            entity.isSwapIntentLocked = value;
                        }
                    }
                }
            }
        }
    }
}
