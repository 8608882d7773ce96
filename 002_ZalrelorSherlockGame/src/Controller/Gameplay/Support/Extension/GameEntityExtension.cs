/*
 * Helper extensions that classify game entities for gameplay rules and find the view entities that
 * render them. Element kind and combo kind are derived from flags and components in a fixed
 * priority order. A pair of combo kinds picks a super combo whichever side each kind comes from.
 * Hit helpers stack damage in steps of one. View lookups either follow the entity's viewElement id
 * or scan the GameElement view group, logging a warning with the calling member name when nothing
 * is found; the scan borrows a shared static list.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension
{
    public static class GameEntityExtension
    {
        /// <summary>
        /// Damage added by each hit call; repeated calls stack it.
        /// </summary>
        private const int DEFAULT_HIT_DAMAGE = 1;

        /// <summary>
        /// Filled lazily by LogWarn with this class's type name, so the string is built only once.
        /// </summary>
        private static string _callerTypeName;

        /// <summary>
        /// The first call adds TopDownHit with damage 1. Each further call while the component is
        /// still present replaces it with damage one higher, so three calls give damage 3.
        /// </summary>
        public static void TopDownHit([NotNull] this GameEntity entity)
        {
            if (!entity.hasTopDownHit)
            {
                entity.AddTopDownHit(DEFAULT_HIT_DAMAGE);
            }
            else
            {
                entity.ReplaceTopDownHit(entity.topDownHit.damage + DEFAULT_HIT_DAMAGE);
            }
        }

        public static void MatchDemand([NotNull] this GameEntity entity, bool auxillary = false)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // Non-matchable entities are left untouched, so the auxiliary flag is never set
            // without the match demand flag.
            if (!entity.isMatchable) return;

            entity.isMatchDemand = true;

            if (auxillary)
            {
                entity.isAuxMatchDemand = true;
            }
        }

        /// <summary>
        /// Same stacking as TopDownHit, but on the Hit component: damage 1, then 2, and so on.
        /// </summary>
        public static void DirectHit([NotNull] this GameEntity entity)
        {
            if (!entity.hasHit)
            {
                entity.AddHit(DEFAULT_HIT_DAMAGE);
            }
            else
            {
                entity.ReplaceHit(entity.hit.damage + DEFAULT_HIT_DAMAGE);
            }
        }

        public static bool IsComboElement([NotNull] this IComboEntity entity)
        {
            // Any one of the four marks makes the entity a combo; GetComboType uses this test
            // before it chooses a kind.
            return entity.isBombCombo
                   || entity.isDynamiteCombo
                   || entity.isRainbowCombo
                   || entity.hasLineCombo;
        }

        /// <summary>
        /// Безопасное сравнение на тип.
        /// Будут сравнение только в том случае, когда оба переданные элемента имеют тип, который может быть участником свапа.
        /// </summary>
        public static bool IsSameElementTo(
            [CanBeNull] this GameEntity first,
            [CanBeNull] GameEntity second)
        {
            // Both entities must exist and be swap-activatable; otherwise the result is false and
            // no element types are computed.
            if (first != null && second != null
                && first.isSameSwapActivatable && second.isSameSwapActivatable)
            {
                var firstElementType = first.GetElementType();
                var secondElementType = second.GetElementType();

                if (firstElementType == secondElementType)
                {
                    // When the kinds are equal, None never counts as the same, combos must also
                    // share their combo kind, and every other kind counts as the same. Color is
                    // not compared, so two colored entities that both resolve to Crystal count as
                    // the same.
                    switch (firstElementType)
                    {
                        case ElementType.None:
                            return false;
                        case ElementType.Combo:
                            return first.GetComboType() == second.GetComboType();
                        default:
                            return true;
                    }
                }
            }

            return false;
        }

        public static ElementType GetElementType([NotNull] this GameEntity entity)
        {
            // Entities without a position or not marked as field elements are always None.
            if (entity.hasPosition
                && entity.isFieldElement)
            {
                // Checks run in order and the first match wins. An entity that is both a crate and
                // a combo reports Crate, and a combo that also has a color reports Combo.
                if (entity.isCrystal)
                {
                    return ElementType.Crystal;
                }

                if (entity.isCrate)
                {
                    return ElementType.Crate;
                }

                if (entity.isRock)
                {
                    return ElementType.Rock;
                }

                if (entity.isButton)
                {
                    return ElementType.Button;
                }

                if (entity.isChain)
                {
                    return ElementType.Chain;
                }

                if (entity.isGlass)
                {
                    return ElementType.Glass;
                }

                if (entity.hasStatuette)
                {
                    return ElementType.Statuette;
                }

                if (entity.IsComboElement())
                {
                    return ElementType.Combo;
                }

                if (entity.isSpace)
                {
                    return ElementType.Space;
                }

                if (entity.hasBarrier)
                {
                    return ElementType.Barrier;
                }

                if (entity.isRandomElement)
                {
                    return ElementType.Random;
                }

                if (entity.isKey)
                {
                    return ElementType.Key;
                }

                if (entity.isIce)
                {
                    return ElementType.Ice;
                }

                if (entity.hasConveyor)
                {
                    return ElementType.Conveyor;
                }

                if (entity.isConveyorPlate)
                {
                    return ElementType.ConveyorPlate;
                }

                if (entity.hasCasket)
                {
                    return ElementType.Casket;
                }

                // Colored pieces with none of the flags above fall back to Crystal, the same kind
                // as isCrystal.
                if (entity.hasColor)
                {
                    return ElementType.Crystal;
                }
            }

            return ElementType.None;
        }

        /// <summary>
        /// Get entity combo type.
        /// </summary>
        public static ComboType GetComboType([NotNull] this IComboEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // The priority is Bomb, Dynamite, Rainbow, Line, so an entity with several combo marks
            // reports the first of these.
            if (entity.IsComboElement())
            {
                if (entity.isBombCombo)
                {
                    return ComboType.Bomb;
                }

                if (entity.isDynamiteCombo)
                {
                    return ComboType.Dynamite;
                }

                if (entity.isRainbowCombo)
                {
                    return ComboType.Rainbow;
                }

                if (entity.hasLineCombo)
                {
                    return ComboType.Line;
                }
            }

            return ComboType.None;
        }

        public static SuperComboType GetSuperComboType(ComboType left, ComboType right)
        {
            // If either side is not a combo, no super combo is possible.
            if (left == ComboType.None || right == ComboType.None)
            {
                return SuperComboType.None;
            }

            // Each Match call accepts the pair in either order, so Bomb with Line and Line with
            // Bomb both give LineBomb. Every unordered pair of Line, Bomb, Dynamite and Rainbow
            // has its own case; any other value falls through to None.
            if (Match(left, right, ComboType.Line))
            {
                return SuperComboType.LineLine;
            }

            if (Match(left, right, ComboType.Line, ComboType.Bomb))
            {
                return SuperComboType.LineBomb;
            }

            if (Match(left, right, ComboType.Line, ComboType.Dynamite))
            {
                return SuperComboType.LineDynamite;
            }

            if (Match(left, right, ComboType.Bomb))
            {
                return SuperComboType.BombBomb;
            }

            if (Match(left, right, ComboType.Bomb, ComboType.Dynamite))
            {
                return SuperComboType.BombDynamite;
            }

            if (Match(left, right, ComboType.Dynamite))
            {
                return SuperComboType.DynamiteDynamite;
            }

            if (Match(left, right, ComboType.Rainbow))
            {
                return SuperComboType.RainbowRainbow;
            }

            if (Match(left, right, ComboType.Rainbow, ComboType.Line))
            {
                return SuperComboType.RainbowLine;
            }

            if (Match(left, right, ComboType.Rainbow, ComboType.Bomb))
            {
                return SuperComboType.RainbowBomb;
            }

            if (Match(left, right, ComboType.Rainbow, ComboType.Dynamite))
            {
                return SuperComboType.RainbowDynamite;
            }

            return SuperComboType.None;
        }

        public static SuperComboType GetSuperComboType(
            [CanBeNull] this GameEntity leftEntity,
            [CanBeNull] GameEntity rightEntity)
        {
            // A null on either side gives None. A non-combo entity yields ComboType.None and so
            // also gives None.
            if (leftEntity != null && rightEntity != null
            )
            {
                return GetSuperComboType(
                    leftEntity.GetComboType(),
                    rightEntity.GetComboType());
            }

            return SuperComboType.None;
        }

        public static bool IsActiveBoosterValidTarget([CanBeNull] this GameEntity entity)
        {
            // A valid target must exist, must not be busy by any IsInputLocked flag, and must
            // either have health or be a Dynamite, Line or Bomb combo; a Rainbow combo without
            // health is rejected.
            return entity != null
                   && !entity.IsInputLocked()
                   && (entity.hasHealth || entity.IsHittableCombo());
        }

        /// <summary>
        /// Возвращает вьюху, связанную с данной моделью.
        /// </summary>
        [CanBeNull]
        public static ViewEntity GetViewEntity([CanBeNull] this GameEntity entity,
            [NotNull] ViewContext viewContext,
            [CallerMemberName] string caller = null)
        {
            // The compiler fills caller with the calling member name, which is passed on to the
            // warning so the log shows who asked.
            ViewEntity ret = null;

            if (viewContext == null)
            {
                // The context is checked before the entity, so a null context throws even when the
                // entity is null.
                throw new ArgumentNullException(nameof(viewContext));
            }

            // A null entity returns null without a log. An entity without viewElement, or whose id
            // has no view entity, logs a warning and returns null.
            if (entity != null)
            {
                if (entity.hasViewElement)
                {
                    var viewElementId = entity.viewElement.viewElementId;
                    var viewEntity = viewContext.GetEntityWithId(viewElementId);

                    if (viewEntity != null)
                    {
                        ret = viewEntity;
                    }
                    else
                    {
                        LogWarn("View entity with id: " + viewElementId + " not found.", caller);
                    }
                }
                else
                {
                    LogWarn("View entity for entity: " + entity + " not found.", caller);
                }
            }

            return ret;
        }

        [CanBeNull]
        public static ViewEntity FindViewEntity([CanBeNull] this GameEntity entity, [NotNull] ViewContext viewContext, [CallerMemberName] string caller = null)
        {
            if (viewContext == null)
            {
                throw new ArgumentNullException(nameof(viewContext));
            }

            ViewEntity ret = null;

            // Unlike GetViewEntity, this searches by the game entity's own id among views that
            // carry GameElement; GetId assigns an id from creationIndex if the entity has none.
            if (entity != null)
            {
                var entityId = entity.GetId();
                // Fills the shared static buffer instead of allocating a list on each call.
                var entities = viewContext.GetGroup(ViewMatcher.GameElement).GetEntities(_viewBuffer);

                for (int i = 0, count = entities.Count; i < count; i++)
                {
                    var candidate = entities[i];

                    if (candidate.gameElement.gameElementId == entityId)
                    {
                        ret = candidate;
                        break;
                    }
                }

                // Clearing after the scan drops references to the views and leaves the buffer
                // empty for the next call.
                entities.Clear();
            }

            // The warning is also logged for a null entity, because ret is still null then.
            if (ret == null)
            {
                LogWarn($"View entity for entity: {entity} not found.", caller);
            }

            return ret;
        }

        [CanBeNull]
        public static IGameObject GetView(
            [CanBeNull] this GameEntity entity,
            [NotNull] ViewContext viewContext,
            [CallerMemberName] string caller = null)
        {
            // A null at any step passes through: GetViewEntity returns null, and the ViewEntity
            // overload of GetView turns null into null.
            return entity.GetViewEntity(viewContext, caller).GetView();
        }

        [CanBeNull]
        public static IGameObject GetView([CanBeNull] this ViewEntity viewEntity)
        {
            // Null or view-less entities give null; otherwise the result is the GameObject held by
            // the view component.
            if (viewEntity != null)
            {
                if (viewEntity.hasView)
                {
                    return viewEntity.view.gameObject;
                }
            }

            return null;
        }

        [CanBeNull]
        public static IGameObject GetSlaveView(
            [CanBeNull] this GameEntity entity,
            [NotNull] GameContext gameContext,
            [NotNull] ViewContext viewContext,
            [CallerMemberName] string caller = null)
        {
            if (gameContext == null)
            {
                throw new ArgumentNullException(nameof(gameContext));
            }

            if (viewContext == null)
            {
                throw new ArgumentNullException(nameof(viewContext));
            }

            if (entity != null)
            {
                // Only entities with a followLink have a slave view. It is the view of the linked
                // game entity, looked up by elementId, not the view of this entity.
                if (entity.hasFollowLink)
                {
                    var element = gameContext.GetEntityWithId(entity.followLink.elementId);
                    // If no linked entity is found, GetView receives null and returns null without
                    // a warning.
                    return element.GetView(viewContext, caller);
                }
            }

            return null;
        }

        public static bool IsValidForMatch([CanBeNull] this GameEntity entity)
        {
            // Null, non-matchable and match-locked entities are all excluded.
            return entity != null && entity.isMatchable && !entity.isMatchLocked;
        }

        public static void AddChangePositionIntent([NotNull] this GameEntity gameEntity, Position position)
        {
            // Shorthand for the generated two-argument method that always passes false as the
            // second value.
            gameEntity.AddChangePositionIntent(position, false);
        }

        public static string GameElementViewState([NotNull] this GameEntity gameEntity)
        {
            // Builds names from Idle plus the color value, then _WxH, then _health. For example, a
            // 3 by 2 entity with health 2 and no color gives Idle_2x3_2.
            var stateName = "Idle";

            if (gameEntity.hasColor)
            {
                var elementType = gameEntity.GetElementType();

                // пока что у казны нет состояний с цветом
                if (elementType != ElementType.Casket)
                {
                    stateName += gameEntity.color.value;
                }
            }

            if (gameEntity.hasSize)
            {
                var size = gameEntity.size;
                var width = size.width;
                var height = size.height;

                // Width and height are put smaller first, so 3x2 and 2x3 give the same state name.
                if (width > height)
                {
                    var swap = height;
                    height = width;
                    width = swap;
                }

                stateName += "_" + width + "x" + height;
            }

            if (gameEntity.hasHealth)
            {
                stateName += "_" + gameEntity.health.value;
            }

            return stateName;
        }

        private static bool IsHittableCombo([CanBeNull] this GameEntity entity)
        {
            if (entity != null)
            {
                // Rainbow is left out, so only Dynamite, Line and Bomb combos count as hittable
                // here.
                if (entity.GetElementType() == ElementType.Combo)
                {
                    var comboType = entity.GetComboType();
                    if (comboType == ComboType.Dynamite
                        || comboType == ComboType.Line
                        || comboType == ComboType.Bomb)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private static bool Match(
            ComboType source,
            ComboType target,
            ComboType type)
        {
            // A pair of the same kind is a two-kind match with both kinds equal.
            return Match(source, target, type, type);
        }

        private static bool Match(
            ComboType source,
            ComboType target,
            ComboType left,
            ComboType right)
        {
            // True when the pair equals (left, right) in either order.
            return source == left && target == right ||
                   source == right && target == left;
        }

        private static void LogWarn(string message, [CallerMemberName] string callerName = null)
        {
            // Fills _callerTypeName on the first warning and reuses it after that.
            var callerTypeName = _callerTypeName ?? (_callerTypeName = typeof(GameEntityExtension).ToString());

            LogUtil.Warn(message, callerTypeName, callerName);
        }

        /// <summary>
        /// Scratch list for FindViewEntity; it is emptied at the end of each search.
        /// </summary>
        private static List<ViewEntity> _viewBuffer = new List<ViewEntity>();
    }
}
