/*
 * Finds entity behaviours, either all of one type or a single one by name, with inactive ones
 * optionally included.
 */
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.ViewFinder
{
    public interface IEntityFinder
    {
        /// <summary>
        /// Marked NotNull, so callers get a list even when nothing matches.
        /// </summary>
        [NotNull]
        IList<TEntity> GetEntities<TEntity>(bool includeInactive = false)
            where TEntity : class, IEntityBehaviour;

        [CanBeNull]
        TEntity FindEntity<TEntity>([NotNull] string name, bool includeInactive = false)
            where TEntity : class, IEntityBehaviour;
    }
}
