/*
 * Keeps inactive game objects grouped by the asset they were made from, so they can be reused
 * instead of re-instantiated. Setup must give a parent before Reserve, Allocate or Release are
 * used; idle objects are kept under that parent. Reserve and Release add timestamped entries,
 * Allocate takes an entry out or instantiates through the prefab controller, and ClearOld destroys
 * entries idle past a timeout. Allocate reports each asset's idle count to GameObjectPoolStat.
 * Dispose destroys every object still pooled.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Component.Prefab;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Prefab;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core;
using UnityEngine;

namespace Zalrelor.Sherlock.Support.Pool
{
    public class GameObjectPool : Disposable, IGameObjectPool
    {
        /// <summary>
        /// One idle pooled object, with the time it entered the pool (from Reserve or Release).
        /// ClearOld uses that time to decide expiry.
        /// </summary>
        private sealed class PoolData
        {
            public readonly IGameObject gameObject;
            public readonly long lastAccessTimeMilliseconds;

            public PoolData([NotNull] IGameObject gameObject, long lastAccessTimeMilliseconds)
            {
                this.gameObject = gameObject ?? throw new ArgumentNullException(nameof(gameObject));
                this.lastAccessTimeMilliseconds = lastAccessTimeMilliseconds;
            }
        }

        /// <summary>
        /// 15 × 60 × 1000 = 900000 ms, so an object left idle for more than fifteen minutes counts
        /// as expired.
        /// </summary>
        private const int OUT_DATE_TIME_MILLISECONDS = 15 * 60 * 1000;

        [NotNull] private readonly IPrefabController _prefabController;
        [NotNull] private readonly IObjectManager _objectManager;
        [NotNull] private readonly ITimeManager _timeManager;
        /// <summary>
        /// Idle objects per asset. Allocated objects are removed from these lists, so counts here
        /// are only what is available for reuse.
        /// </summary>
        [NotNull] private readonly Dictionary<IAsset, List<PoolData>> _items;

        private IGameObject _parent;
        /// <summary>
        /// A reused list for component lookups in Release; it is cleared after each use and set to
        /// null on dispose.
        /// </summary>
        private List<IPoolable> _buffer;

        public GameObjectPool(
            [NotNull] IPrefabController prefabController,
            [NotNull] IObjectManager objectManager,
            [NotNull] ITimeManager timeManager)
        {
            _prefabController = prefabController ?? throw new ArgumentNullException(nameof(prefabController));
            _objectManager = objectManager ?? throw new ArgumentNullException(nameof(objectManager));
            _timeManager = timeManager ?? throw new ArgumentNullException(nameof(timeManager));

            _items = new Dictionary<IAsset, List<PoolData>>();
            _buffer = new List<IPoolable>();
        }

        /// <summary>
        /// Must be called before Reserve, Allocate or Release, which all throw
        /// InvalidOperationException while the parent is null.
        /// </summary>
        public void Setup([NotNull] IGameObject parent)
        {
            _parent = parent ?? throw new ArgumentNullException(nameof(parent));
        }

        /// <summary>
        /// Tops the asset's idle list up to capacity. Existing entries count toward it, so asking
        /// for 5 when 3 are idle creates only 2. A capacity below 1 throws.
        /// </summary>
        public void Reserve<TComponent>(IAsset asset, int capacity) where TComponent : class
        {
            if (asset == null) throw new ArgumentNullException(nameof(asset));
            if (capacity < 1) throw new ArgumentOutOfRangeException(nameof(capacity));

            EnsureSetupIsCompleted();

            var items = this._items;
            // All entries created in one call share this timestamp, so they expire together.
            var currentTime = _timeManager.currentTimeMilliseconds;
            if (!items.TryGetValue(asset, out var list))
            {
                items.Add(asset, list = new List<PoolData>());
            }
            var parent = _parent;
            while (list.Count < capacity)
            {
                // Reserved objects are made inactive at the origin under the pool parent, matching
                // the state Release leaves objects in.
                AllocateNew(out IGameObject<TComponent> gameObject, asset, parent, Vector3.zero, false);
                list.Add(new PoolData(gameObject, currentTime));
            }
        }

        /// <summary>
        /// Hands out an active object for the asset at the given position and parent. It reuses an
        /// idle one when one carries the requested component type, and instantiates a new one
        /// otherwise.
        /// </summary>
        public IGameObject<TComponent> Allocate<TComponent>(IAsset asset, IGameObject parent, Vector3 position) where TComponent : class
        {
            if (asset == null) throw new ArgumentNullException(nameof(asset));
            if (parent == null) throw new ArgumentNullException(nameof(parent));

            EnsureSetupIsCompleted();

            if (_items.TryGetValue(asset, out var list))
            {
                var count = list.Count;
                // Scanning from the end takes the most recently added matching entry first, and
                // RemoveAt near the tail shifts few elements.
                for (var i = count - 1; i >= 0; i--)
                {
                    // An idle entry that does not carry TComponent is skipped and stays pooled, so
                    // one asset can be kept with mixed component types.
                    if (list[i].gameObject is IGameObject<TComponent> foundedGameObject)
                    {
                        list.RemoveAt(i);
                        foundedGameObject.position = position;
                        foundedGameObject.SetParent(parent);
                        foundedGameObject.SetIsActiveSelf(true);
                        // Passes the idle count after removal, so the statistics can track the
                        // lowest number of spare objects reached.
                        GameObjectPoolStat.UpdateState(asset, GetCapacity(asset));
                        return foundedGameObject;
                    }
                }
            }

            AllocateNew<TComponent>(out var gameObject, asset, parent, position);
            GameObjectPoolStat.UpdateState(asset, GetCapacity(asset));
            return gameObject;
        }

        /// <summary>
        /// Returns an object to the pool. Its asset comes from its prefab component. Without one,
        /// the object cannot be grouped, so it is logged and destroyed instead.
        /// </summary>
        public void Release(IGameObject gameObject)
        {
            if (gameObject == null) throw new ArgumentNullException(nameof(gameObject));

            EnsureSetupIsCompleted();

            var asset = gameObject.GetComponent<IPrefabComponent>()?.asset;
            if (asset != null)
            {
                var items = this._items;
                var buffer = this._buffer;
                var currentTime = _timeManager.currentTimeMilliseconds;
                var newItem = new PoolData(gameObject, currentTime);

                // Lets every IPoolable on the object and its children put back its own state
                // before the object goes idle.
                ResetComponents(gameObject.GetComponents<IPoolable>(buffer));
                ResetComponents(gameObject.GetComponentsInChildren<IPoolable>(buffer));
                buffer.Clear();
                // Parks the object inactive at the origin under the pool parent, the same state
                // Reserve creates objects in.
                gameObject.SetParent(_parent);
                gameObject.SetIsActiveSelf(false);
                gameObject.position = Vector3.zero;
                if (items.TryGetValue(asset, out var list))
                {
                    list.Add(newItem);
                }
                else
                {
                    items.Add(asset, new List<PoolData>() { newItem });
                }
            }
            else
            {
                LogWarn($"Failed to pool game object due to a lack of an asset ({gameObject})");
                _objectManager.Destroy(gameObject);
            }
        }

        /// <summary>
        /// Destroys idle entries older than the timeout. Expired entries are moved into the tail of
        /// each list, then destroyed and removed in one range. Example, with B and D expired in
        /// [A,B,C,D]: D stays at index 3, B is moved to index 2 giving [A,C,B,D], and
        /// firstUnusedIndex 2 leads to RemoveRange(2, 2). Empty lists stay in the dictionary.
        /// </summary>
        public void ClearOld()
        {
            var outDateTime = _timeManager.currentTimeMilliseconds - OUT_DATE_TIME_MILLISECONDS;
            var objectManager = _objectManager;
            foreach (var keyValuePair in _items)
            {
                var itemList = keyValuePair.Value;
                var startIndex = itemList.Count - 1;
                var firstUnusedIndex = startIndex + 1;
                for (var i = startIndex; i >= 0; i--)
                {
                    var poolData = itemList[i];
                    if (poolData.lastAccessTimeMilliseconds < outDateTime)
                    {
                        firstUnusedIndex--;
                        itemList.Swap(i, firstUnusedIndex);
                    }
                }
                // firstUnusedIndex is greater than startIndex only when nothing expired, so the
                // list is left untouched.
                if (firstUnusedIndex <= startIndex)
                {
                    for (var i = firstUnusedIndex; i <= startIndex; i++)
                    {
                        objectManager.Destroy(itemList[i].gameObject);
                    }
                    itemList.RemoveRange(firstUnusedIndex, startIndex - firstUnusedIndex + 1);
                }
            }
        }

        /// <summary>
        /// Counts only idle objects for the asset; objects handed out by Allocate are not included.
        /// An unknown asset gives 0.
        /// </summary>
        public int GetCapacity(IAsset asset)
        {
            if (asset == null) throw new ArgumentNullException(nameof(asset));

            if (_items.TryGetValue(asset, out var list))
            {
                return list.Count;
            }

            return 0;
        }

        /// <summary>
        /// Replaces the caller's dictionary contents with the idle count of every asset the pool
        /// has seen.
        /// </summary>
        public void GetCapacities(Dictionary<IAsset, int> buffer)
        {
            if (buffer == null) throw new ArgumentNullException(nameof(buffer));

            var items = _items;
            buffer.Clear();
            foreach (KeyValuePair<IAsset, List<PoolData>> keyValuePair in items)
            {
                buffer.Add(keyValuePair.Key, keyValuePair.Value.Count);
            }
        }

        /// <summary>
        /// Destroys only the objects still pooled; objects handed out earlier are left to their
        /// holders.
        /// </summary>
        protected override void DoManagedDispose()
        {
            var objectManager = _objectManager;
            foreach (KeyValuePair<IAsset, List<PoolData>> keyValuePair in _items)
            {
                Destroy(objectManager, keyValuePair.Value);
            }
            _items.Clear();
            _parent = null;
            _buffer = null;
        }

        private void Destroy(IObjectManager objectManager, List<PoolData> itemList)
        {
            var length = itemList.Count;
            for (var i = 0; i < length; i++)
            {
                objectManager.Destroy(itemList[i].gameObject);
            }
            itemList.Clear();
        }


        /// <summary>
        /// Instantiates under the given parent, sets the active state and position, and links the
        /// new object to its asset through the object manager.
        /// </summary>
        private void AllocateNew<TComponent>(out IGameObject<TComponent> gameObject, IAsset asset, IGameObject parent, Vector3 position, bool isSelfActive = true)
            where TComponent : class
        {
            gameObject = _prefabController.InstantiatePrefab<TComponent>(asset, parent);
            gameObject.SetIsActiveSelf(isSelfActive);
            gameObject.position = position;
            _objectManager.LinkPrefabAsset(gameObject, asset);
        }

        private void ResetComponents(List<IPoolable> components)
        {
            var length = components.Count;
            for (var i = 0; i < length; i++)
            {
                components[i].DoReset();
            }
        }

        /// <summary>
        /// Guards every public entry point except the read-only capacity queries and ClearOld.
        /// </summary>
        private void EnsureSetupIsCompleted()
        {
            if (_parent == null) throw new InvalidOperationException("Game object pool setup is required.");
        }

        private void LogWarn(string message)
        {
            LogUtil.Warn(message, "GameObjectPool", nameof(LogWarn));
        }
    }
}
