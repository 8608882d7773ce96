using System;
using System.ComponentModel;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension
{
    /// <summary>
    /// Расширения для контекста аниммаций.
    /// </summary>
    public static class AnimationContextExtension
    {
        #region Методы (общедоступные)

        /// <summary>
        /// Возвращает группу анимаций с указанным Id.
        /// </summary>
        /// <param name="animationContext">Контекст анимаций.</param>
        /// <param name="animationId">Id анимации.</param>
        [NotNull]
        public static IGroup<AnimationEntity> GetAnimationGroupById([NotNull] this IContext<AnimationEntity> animationContext, AnimationId animationId)
        {
            // All three creators only add the component; the returned entity is not pooled or
            // tracked here, so the caller owns it.
            if (animationContext == null)
            {
                throw new ArgumentNullException(nameof(animationContext));
            }

            // The default value is rejected on purpose, so the empty id can never be used to build
            // a group even though it is a defined member.
            if (!Enum.IsDefined(typeof(AnimationId), animationId) || animationId == default(AnimationId))
            {
                throw new InvalidEnumArgumentException(nameof(animationId), (int)animationId, typeof(AnimationId));
            }

            // Wraps the single id in a one-element array so both overloads share the same matcher
            // and group cache.
            return animationContext.GetAnimationGroupById(new[] { animationId });
        }

        /// <summary>
        /// Возвращает группу анимаций с указанными Id.
        /// </summary>
        /// <param name="animationContext">Контекст анимаций.</param>
        /// <param name="animationIds">Набор Id анимаций.</param>
        [NotNull]
        public static IGroup<AnimationEntity> GetAnimationGroupById([NotNull] this IContext<AnimationEntity> animationContext,
                                                                    params AnimationId[] animationIds)
        {
            if (animationContext == null)
            {
                throw new ArgumentNullException(nameof(animationContext));
            }

            // An empty id list is an error rather than "match everything", so a call with no
            // arguments fails fast.
            if (animationIds == null || animationIds.Length == 0)
            {
                throw new ArgumentNullOrEmptyException(nameof(animationIds), animationIds);
            }

            // Destroyed entities are excluded, so an animation leaves the group as soon as its
            // destroyed flag is set, before removal.
            var matcher = AnimationMatcher
                .AllOf(AnimationMatcher.Animation)
                .NoneOf(AnimationMatcher.Destroyed);

            // The context caches groups by matcher, so repeated calls with equal matchers are
            // expected to return the same group.
            return animationContext.GetGroup(new AnimationIdMatcher(matcher, animationIds));
        }

        /// <summary>
        /// Создает анимацию состояния.
        /// </summary>
        /// <param name="context">Контекст анимации.</param>
        /// <param name="animationId">Id анимации.</param>
        /// <param name="animation">Анимация.</param>
        /// <param name="stateEntityIds">Id сущностей состояния для блокирования. Если меньше одного, то bool флаг не будет установлен.</param>
        [NotNull]
        public static AnimationEntity CreateStateAnimation([NotNull] this IContext<AnimationEntity> context,
                                                           AnimationId animationId,
                                                           [NotNull] IAnimation animation,
                                                           params int[] stateEntityIds)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            if (animation == null)
            {
                throw new ArgumentNullException(nameof(animation));
            }

            var entity = context.CreateEntity();

            // A null or empty id array sets the lock flag to false and stores null, never an empty
            // array.
            var hasStateEntityIds = stateEntityIds != null && stateEntityIds.Length > 0;
            // State ids go in the last slot of this overload; the game ids slot is always null
            // here.
            entity.AddAnimation(animationId, animation, null, hasStateEntityIds, hasStateEntityIds ? stateEntityIds : null);

            return entity;
        }

        /// <summary>
        /// Создает анимацию игровой симуляции.
        /// </summary>
        /// <param name="context">Контекст анимации.</param>
        /// <param name="animationId">Id анимации.</param>
        /// <param name="animation">Анимация.</param>
        /// <param name="gameEntityIds">Id сущностей игровой симуляции для блокирования. Если меньше одного, то bool флаг не будет установлен.</param>
        [NotNull]
        public static AnimationEntity CreateGameAnimation([NotNull] this IContext<AnimationEntity> context,
                                                          AnimationId animationId,
                                                          [NotNull] IAnimation animation,
                                                          params int[] gameEntityIds)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            if (animation == null)
            {
                throw new ArgumentNullException(nameof(animation));
            }

            var entity = context.CreateEntity();

            // Same rule as for state animations: no ids means no lock flag and a null array.
            var hasGameEntityIds = gameEntityIds != null && gameEntityIds.Length > 0;
            // Game ids go in the first id slot and state ids stay null.
            entity.AddAnimation(animationId, animation, (hasGameEntityIds ? gameEntityIds : null), hasGameEntityIds, null);

            return entity;
        }

        /// <summary>
        /// Создает анимацию представления.
        /// </summary>
        /// <param name="context">Контекст анимации.</param>
        /// <param name="animationId">Id анимации.</param>
        /// <param name="animation">Анимация.</param>
        /// <param name="viewEntityIds">Id сущностей представления для блокирования. Если меньше одного, то bool флаг не будет установлен.</param>
        [NotNull]
        public static AnimationEntity CreateViewAnimation([NotNull] this IContext<AnimationEntity> context,
                                                          AnimationId animationId,
                                                          [NotNull] IAnimation animation,
                                                          params int[] viewEntityIds)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            if (animation == null)
            {
                throw new ArgumentNullException(nameof(animation));
            }

            var entity = context.CreateEntity();

            var hasViewEntityIds = viewEntityIds != null && viewEntityIds.Length > 0;
            // The six-argument overload is used so view ids land in the final slot, with game and
            // state ids both null.
            entity.AddAnimation(animationId, animation, null, hasViewEntityIds, null, (hasViewEntityIds ? viewEntityIds : null));

            return entity;
        }

        #endregion       
    }
}
