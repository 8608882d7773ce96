using System;
using System.ComponentModel;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem
{
    /// <summary>
    /// Матчер, включающий в себя матчер сущностей состояния и матчинг по типу выбранной цели.
    /// </summary>
    public class SelectTargetMatcher : IMatcher<StateEntity>
    {
        /// <summary>
        /// Inner matcher checked first; this class only narrows its result.
        /// </summary>
        [NotNull]
        private readonly IMatcher<StateEntity> _matcher;
        private readonly SelectTargetType _targetType;

        /// <summary>Создает экземпляр класса <see cref="SelectTargetMatcher"/>. </summary>
        /// <param name="matcher">Матчер сущностей для состояния игры.</param>
        /// <param name="targetType">Тип выбранной цели.</param>
        public SelectTargetMatcher([NotNull] IMatcher<StateEntity> matcher, SelectTargetType targetType)
        {
            if (matcher == null)
                throw new ArgumentNullException(nameof(matcher));

            // Rejects undefined values and None, because None would match a select target with no
            // real type.
            if (!Enum.IsDefined(typeof(SelectTargetType), targetType) || targetType == SelectTargetType.None)
                throw new InvalidEnumArgumentException(nameof(targetType), (int) targetType, typeof(SelectTargetType));

            _matcher = matcher;
            _targetType = targetType;
        }

        /// <summary>
        /// Reuses the inner matcher's component indices, so groups are keyed on them while Matches
        /// adds the extra check.
        /// </summary>
        public int[] indices => _matcher.indices;

        /// <summary>
        /// An entity matches only if the inner matcher accepts it and it has a select target of
        /// exactly the configured type.
        /// </summary>
        public bool Matches(StateEntity entity)
        {
            return _matcher.Matches(entity)
                   && entity.hasSelectTarget
                   && entity.selectTarget.type == _targetType;
        }
    }
}
