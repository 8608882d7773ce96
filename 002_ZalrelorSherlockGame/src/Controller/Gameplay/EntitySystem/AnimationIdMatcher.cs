/*
 * Wraps an Entitas animation-entity matcher and narrows it to entities whose animation id is in a
 * fixed set. The constructor checks its arguments and sorts the ids once, so each Matches call can
 * use a binary search. The indices are passed through unchanged from the wrapped matcher.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem
{
    public class AnimationIdMatcher : Entitas.IMatcher<AnimationEntity>
    {
        [NotNull] private readonly Entitas.IMatcher<AnimationEntity> _matcher;
        private readonly AnimationId[] _animationIds;

        public AnimationIdMatcher([NotNull] Entitas.IMatcher<AnimationEntity> matcher,
            [NotNull, NotEmpty] AnimationId[] animationIds)
        {
            if (matcher == null)
            {
                throw new ArgumentNullException("matcher");
            }

            if (animationIds == null || animationIds.Length == 0)
            {
                throw new ArgumentNullOrEmptyException("animationIds", animationIds);
            }

            _matcher = matcher;

            // Sort ids for further binary search.
            Array.Sort(animationIds);
            // The caller's array is sorted in place and kept by reference, so the caller sees the
            // new order.
            _animationIds = animationIds;
        }

        public int[] indices
        {
            get { return _matcher.indices; }
        }

        public bool Matches(AnimationEntity entity)
        {
            // The checks short-circuit, so animation is read only after the wrapped matcher passes
            // and hasAnimation is true. BinarySearch returns a negative value when the id is
            // absent, so a result above -1 means the id was found.
            return _matcher.Matches(entity) && entity.hasAnimation &&
                   Array.BinarySearch(_animationIds, entity.animation.id) > -1;
        }
    }
}
