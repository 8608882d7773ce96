/*
 * Thin adapter that forwards IEntityFinder calls to the static EntityBehaviourUtil methods, so
 * CachedEntityFinder can be given another finder through SetEntityFinder. Both methods skip
 * inactive objects unless they are asked to include them.
 */
using System.Collections;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.ViewFinder;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.ViewFinder
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class EntityFinder : IEntityFinder
    {
        public IList<TEntityBehaviour> GetEntities<TEntityBehaviour>(bool includeInactive = false)
            where TEntityBehaviour : class, IEntityBehaviour
        {
            return EntityBehaviourUtil.GetEntityBehaviours<TEntityBehaviour>(includeInactive);
        }

        /// <summary>
        /// Returns whatever the utility returns for the given name, including null when nothing is
        /// found.
        /// </summary>
        public TEntity FindEntity<TEntity>(string name, bool includeInactive = false)
            where TEntity : class, IEntityBehaviour
        {
            return EntityBehaviourUtil.FindEntityBehaviour<TEntity>(name, includeInactive);
        }
    }
}
