/*
 * Static helpers that turn a combo activation into entities in the animation context, keeping no
 * state of their own. The line helper finds the farthest blocking cells on the combo's row or
 * column. It asks the factory for the line effect plus a companion delay animation and registers
 * them as two separate animation entities. The rainbow helper walks the hit intents whose source
 * is the given combo entity. For each target element still on the field, it registers a charge orb
 * animation and a wait-for-HIT animation that carries the lock on that element.
 */
using System;
using JetBrains.Annotations;
using System.Collections.Generic;

using Entitas;

using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Destroy
{
    using Position = Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position;

    public static class ComboDestroyAnimationHelper
    {
        /// <summary>
        /// Builds the line combo effect bounded by the nearest-to-farthest blocks on the combo's
        /// axis, then registers two animation entities: the delay animation the factory hands back
        /// through its out parameter, and the effect itself.
        /// </summary>
        public static void CreateLineComboAnimation(
            [NotNull] IGameplayAnimationFactory animationFactory
            , [NotNull] AnimationContext animationContext
            , [NotNull] IGameplayAnimatedView animatedView
            , IAnimation delayAnimation
            , Position position
            , [NotNull] List<Position> blockPositions
            , Axis2D effectAxis
            , int[] gameIdsForLock
            , bool wait4ComboDestroyEvent = true
            , string sortingLayer = null
            , int? sortingOrder = null
            , SoundEffect soundEffect = SoundEffect.None
        )
        {
            if (animationFactory == null) throw new ArgumentNullException(nameof(animationFactory));
            if (animationContext == null) throw new ArgumentNullException(nameof(animationContext));
            if (animatedView == null) throw new ArgumentNullException(nameof(animatedView));
            if (blockPositions == null) throw new ArgumentNullException(nameof(blockPositions));

            // Either bound comes back null when no block position lies past the combo on that
            // side, and the factory receives it that way.
            GetMinMaxBlockPosition(blockPositions, position, effectAxis, out var minBlockPosition,
                                   out var maxBlockPosition
            );

            var animationsEntity = animationContext.CreateEntity();
            var animation = animationFactory.CreateLineComboDestroyEffect(
                delayAnimation
                , animatedView
                , out var delayAnimationComboDestroy
                , position
                , minBlockPosition
                , maxBlockPosition
                , effectAxis
                , wait4ComboDestroyEvent
                , sortingLayer
                , sortingOrder
                , soundEffect
            );
            // Only the delay animation carries gameIdsForLock; the effect registered below is
            // added without lock ids.
            animationsEntity.AddAnimation(AnimationId.ComboDestroy, delayAnimationComboDestroy,
                                          gameIdsForLock: gameIdsForLock
            );

            // A fresh entity is created for the effect, so each animation lives on its own entity
            // in the animation context.
            animationsEntity = animationContext.CreateEntity();
            animationsEntity.AddAnimation(AnimationId.ComboDestroy, animation);
        }

        /// <summary>
        /// Creates the orb and wait-for-hit animations for every live element targeted by one
        /// rainbow combo, matching intents through their source entity id.
        /// </summary>
        public static void CreateRainbowAffectedElementAnimations(
            [NotNull] GameContext gameContext
            , [NotNull] AnimationContext animationContext
            , [NotNull] IGroup<StateEntity> hitIntentGroup
            , [NotNull] IGameplayAnimationFactory animationFactory
            , Position comboPosition
            , int comboEntityId
        )
        {
            if (gameContext == null) throw new ArgumentNullException(nameof(gameContext));
            if (animationContext == null) throw new ArgumentNullException(nameof(animationContext));
            if (hitIntentGroup == null) throw new ArgumentNullException(nameof(hitIntentGroup));
            if (animationFactory == null) throw new ArgumentNullException(nameof(animationFactory));

            // The list comes from BufferUtils and is filled by the group; it is cleared at the end
            // so it does not keep StateEntity references.
            var intentBuffer = BufferUtils<StateEntity>.Get();
            var entities = hitIntentGroup.GetEntities(intentBuffer);

            var count = entities.Count;
            for (int i = 0; i < count; i++)
            {
                var entity = entities[i];
                // Intents produced by other combos in the same frame share the group and are
                // skipped here.
                if (entity.source.entityId != comboEntityId)
                {
                    continue;
                }

                var elementPosition = entity.hitIntent.position;
                var elementEntity = gameContext.GetMainLayerElementAtPos(elementPosition);
                // Targets that are gone, disabled, already collected or already destroyed get no
                // animation.
                if (elementEntity == null || !elementEntity.isEnabled || elementEntity.isCollected ||
                    elementEntity.isDestroyed)
                {
                    continue;
                }

                var animationId = AnimationId.RainbowActivationCharge;

                var orbAnimation
                    = animationFactory.CreateRainbowActivationCharge(comboPosition, elementPosition, -1);

                var animationsEntity = animationContext.CreateEntity();
                animationsEntity.AddAnimation(animationId, orbAnimation, null, false);

                // This second entity waits for the orb's HIT event. It locks the target element
                // and lists the intent entity as an empty dependency, so the lock is tied to the
                // hit rather than to the whole orb flight.
                var delayUntilHitAnimation
                    = animationFactory.CreateWaitForEvent(orbAnimation, AnimationEventId.HIT);
                animationsEntity = animationContext.CreateEntity();
                animationsEntity.AddAnimation(
                    animationId
                    , delayUntilHitAnimation
                    , gameIdsForLock: new[] { elementEntity.GetId() }
                    , emptyDependency: new[] { entity.GetId() }
                );
            }

            intentBuffer.Clear();
        }

        /// <summary>
        /// Scans only the block positions that share the combo's row (horizontal) or column
        /// (vertical), starting both bounds at the combo's own coordinate. Example: combo at (3,5)
        /// horizontal with blocks (1,5), (6,5), (2,4) gives minX 1 and maxX 6, and (2,4) is ignored
        /// for its different y. The result is min (1,5) and max (6,5).
        /// </summary>
        private static void GetMinMaxBlockPosition(
            List<Position> blockPositions, Position position, Axis2D axis
            , out Position? minPosition, out Position? maxPosition)
        {
            minPosition = null;
            maxPosition = null;
            var positionsCount = blockPositions.Count;
            if (axis == Axis2D.Horizontal)
            {
                var minX = position.x;
                var maxX = minX;
                for (var i = 0; i < positionsCount; i++)
                {
                    var p = blockPositions[i];
                    if (p.y == position.y)
                    {
                        // Because both bounds start equal, a value below minX can never also be
                        // above maxX, so the else-if loses nothing.
                        if (p.x < minX)
                            minX = p.x;
                        else if (p.x > maxX)
                            maxX = p.x;
                    }
                }

                // A bound left at the combo coordinate means nothing lies on that side, and the
                // output stays null.
                if (minX != position.x)
                {
                    minPosition = new Position(minX, position.y);
                }

                if (maxX != position.x)
                {
                    maxPosition = new Position(maxX, position.y);
                }
            }
            else
            {
                // The vertical case mirrors the horizontal one with x and y swapped, filtering on
                // the same column.
                var minY = position.y;
                var maxY = minY;
                for (var i = 0; i < positionsCount; i++)
                {
                    var p = blockPositions[i];
                    if (p.x == position.x)
                    {
                        if (p.y < minY)
                            minY = p.y;
                        else if (p.y > maxY)
                            maxY = p.y;
                    }
                }

                if (minY != position.y)
                {
                    minPosition = new Position(position.x, minY);
                }

                if (maxY != position.y)
                {
                    maxPosition = new Position(position.x, maxY);
                }
            }
        }
    }
}
