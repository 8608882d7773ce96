/*
 * Declares a disposable cache of entity behaviours. It offers lookup by name, listing by type, an
 * explicit InitializeCache call and AddToCache for single entities.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.ViewFinder
{
    public interface ICachedEntityFinder : IDisposable
    {
        /// <returns>IEntityBehaviour'а с указанным именем или null если он не был найден.</returns>
        [CanBeNull]
        TEntityBehaviour GetEntity<TEntityBehaviour>(string behaviourName)
            where TEntityBehaviour : class, IEntityBehaviour;

        /// <returns>Список IEntityBehaviour'ов указанного типа.</returns>
        [NotNull]
        IList<TEntityBehaviour> GetEntities<TEntityBehaviour>()
            where TEntityBehaviour : class, IEntityBehaviour;

        void InitializeCache();

        /// <summary>
        /// entity is marked NotNull, and the type must be a reference type that implements
        /// IEntityBehaviour.
        /// </summary>
        void AddToCache<TEntityBehaviour>([NotNull] TEntityBehaviour entity)
            where TEntityBehaviour : class, IEntityBehaviour;
    }
}
