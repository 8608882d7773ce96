using System;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem
{
    /// <summary>Матчер, включающий в себя матчер сущностей состояния и гарантирующий наличие и валидность target.</summary>
    public class TargetIdMatcher : IMatcher<StateEntity>
    {
        /// <summary>
        /// Inner matcher checked first; this class only narrows its result.
        /// </summary>
        [NotNull]
        private readonly IMatcher<StateEntity> _matcher;

        /// <summary>Создает экземпляр класса <see cref="TargetIdMatcher"/>. </summary>
        /// <param name="matcher">Матчер сущностей для состояния игры.</param>
        public TargetIdMatcher([NotNull] IMatcher<StateEntity> matcher)
        {
            if (matcher == null)
                throw new ArgumentNullException(nameof(matcher));

            _matcher = matcher;
        }

        /// <summary>
        /// Groups are indexed by the inner matcher's components; the target check happens in
        /// Matches only.
        /// </summary>
        public int[] indices => _matcher.indices;

        public bool Matches(StateEntity entity)
        {
            // A negative entity id counts as no target, so such entities never match.
            return _matcher.Matches(entity) && entity.hasTarget && entity.target.entityId >= 0;
        }
    }
}
