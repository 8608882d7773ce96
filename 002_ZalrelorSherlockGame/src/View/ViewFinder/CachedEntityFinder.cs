/*
 * Caches entity behaviours found in the scene, keyed by requested type and name. InitializeCache
 * must run once first; until then GetEntity, GetEntities and AddToCache throw
 * InvalidOperationException. It takes a snapshot of every entity, inactive ones included, from the
 * finder. GetEntity checks a first-match dictionary, then a match-list dictionary, and only then
 * scans the snapshot. The scan drops destroyed entries and records what it finds. AddToCache
 * appends to the snapshot and to both dictionaries, and disposal clears everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.ViewFinder;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;
using UnityEngine;
using Logger = Zalrelor.UnityCoreLib.Core.Logger.ULog;

namespace Zalrelor.Sherlock.Game.View.ViewFinder
{
    public class CachedEntityFinder : Disposable, ICachedEntityFinder
    {
        /// <summary>
        /// Can be swapped through SetEntityFinder before InitializeCache. A swap made later does
        /// not change the snapshot already taken.
        /// </summary>
        private IEntityFinder _entityFinder;

        private IList<IEntityBehaviour> _entityList;

        /// <summary>
        /// First match per type and name, returned without a scan.
        /// </summary>
        private Dictionary<Tuple<Type, string>, IEntityBehaviour> _cachedEntities;

        /// <summary>
        /// Every match per type and name from the last scan or AddToCache. An empty list records a
        /// scan that found nothing.
        /// </summary>
        private Dictionary<Tuple<Type, string>, IList<IEntityBehaviour>> _cachedEntityList;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private IEntityFinder entityFinder
        {
            get
            {
                if (_entityFinder == null)
                    _entityFinder = new EntityFinder();
                return _entityFinder;
            }
        }

        public TEntityBehaviour GetEntity<TEntityBehaviour>(string behaviourName)
            where TEntityBehaviour : class, IEntityBehaviour
        {
            if (string.IsNullOrEmpty(behaviourName))
                throw new Zalrelor.UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException(nameof(behaviourName), behaviourName);

            if (_entityList == null || _cachedEntities == null || _cachedEntityList == null)
            {
                throw new InvalidOperationException(
                    "Expected Setup() invocation hasn't been applied yet!");
            }

            // The key uses the requested generic type, so one name asked for as two types gives
            // two separate cache entries.
            var key = new Tuple<Type, string>(typeof(TEntityBehaviour), behaviourName);

            var entityDict = _cachedEntities;
            var cachedEntity = entityDict.ContainsKey(key) ? entityDict[key] as TEntityBehaviour : null;
            if (cachedEntity != null)
            {
                return cachedEntity;
            }

            var entityList = (_cachedEntityList.ContainsKey(key)) ? _cachedEntityList[key] : null;
            // An empty list from an earlier miss falls through to a rescan, so a miss is retried
            // on every call.
            if (entityList != null && entityList.Count > 0)
            {
                cachedEntity = (TEntityBehaviour)entityList[0];
                _cachedEntities[key] = cachedEntity;
                return cachedEntity;
            }

            // Updating cache
            var cachedList = new List<IEntityBehaviour>();
            var list = _entityList;
            // When an entry is removed, i and l both go down, so the element that shifted into
            // slot i is still visited. For example, with three items and index 1 destroyed: i
            // returns to 0, then becomes 1, and l becomes 2, so the former index 2 is checked.
            for (int i = 0, l = list.Count; i < l; i++)
            {
                var entity = list[i];
                // Checking for destroyed object
                if (entity == null || (entity is UnityEngine.Object unityObject && unityObject == null))
                {
                    Logger.Error("Null or destroyed object in finder cache!");
                    // Removes the entry from the shared snapshot, so GetEntities stops returning
                    // it too.
                    list.RemoveAt(i);
                    i--;
                    l--;
                    continue;
                }

                // Skipping if type or name don't compare
                cachedEntity = entity as TEntityBehaviour;
                // A wrong type or a null name counts as no match. String.Equals compares
                // case-sensitively.
                if (cachedEntity?.name?.Equals(behaviourName) ?? false)
                {
                    cachedList.Add(cachedEntity);
                }
            }

            // The list is stored even when it is empty.
            _cachedEntityList[key] = cachedList;

            cachedEntity = (cachedList.Count > 0) ? (TEntityBehaviour)cachedList[0] : null;
            if (cachedEntity != null)
            {
                entityDict[key] = cachedEntity;
                return cachedEntity;
            }

            return null;
        }

        /// <summary>
        /// Does not use the dictionaries. Each call filters the snapshot into a new list, and
        /// destroyed entries are not removed here.
        /// </summary>
        public IList<TEntityBehaviour> GetEntities<TEntityBehaviour>()
            where TEntityBehaviour : class, IEntityBehaviour
        {
            if (_entityList == null || _cachedEntities == null || _cachedEntityList == null)
            {
                throw new InvalidOperationException(
                    "Expected InitializeCache() invocation hasn't been applied yet!");
            }

            var list = _entityList;
            IList<TEntityBehaviour> outList = new List<TEntityBehaviour>();
            for (int i = 0, l = list.Count; i < l; i++)
            {
                var entity = list[i] as TEntityBehaviour;
                if (entity != null) outList.Add(entity);
            }

            return outList;
        }

        public void InitializeCache()
        {
            // Throws only when all three collections exist. After disposal nulls them, the cache
            // can be set up again with a new default finder.
            if (_entityList != null && _cachedEntities != null && _cachedEntityList != null)
            {
                throw new InvalidOperationException(
                    $"Cache has been initialized already!");
            }

            // The true argument includes inactive objects, so entities that are disabled now can
            // still be found later.
            _entityList = entityFinder.GetEntities<IEntityBehaviour>(true);
            _cachedEntities = new Dictionary<Tuple<Type, string>, IEntityBehaviour>();
            _cachedEntityList = new Dictionary<Tuple<Type, string>, IList<IEntityBehaviour>>();
        }

        public void AddToCache<TEntityBehaviour>(TEntityBehaviour entity)
            where TEntityBehaviour : class, IEntityBehaviour
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            if (_entityList == null || _cachedEntities == null || _cachedEntityList == null)
            {
                throw new InvalidOperationException(
                    "Expected Setup() invocation hasn't been applied yet!");
            }

            _entityList.Add(entity);

            // The key uses the static generic type and the entity's current name, not its runtime
            // type.
            var key = new Tuple<Type, string>(typeof(TEntityBehaviour), entity.name);

            // Dictionary.Add throws ArgumentException if an entity with this type and name is
            // already cached, whether by an earlier GetEntity hit or an earlier AddToCache.
            _cachedEntities.Add(key, entity);

            if (!_cachedEntityList.ContainsKey(key))
                _cachedEntityList.Add(key, new List<IEntityBehaviour>());

            _cachedEntityList[key].Add(entity);
        }

        public void SetEntityFinder(IEntityFinder value)
        {
            this._entityFinder = value;
        }

        protected override void DoManagedDispose()
        {
            this._entityList = null;

            this._entityFinder = null;
            this._cachedEntities = null;
            this._cachedEntityList = null;
        }
    }
}
