/*
 * Interface for a disposable pool of game objects keyed by asset: callers reserve capacity per
 * asset, allocate typed objects under a parent at a position, and release them back.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Resources;
using UnityEngine;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Support.Pool
{
    public interface IGameObjectPool : IDisposable
    {
        void Reserve<TComponent>([NotNull] IAsset asset, int capacity)
            where TComponent : class;
        IGameObject<TComponent> Allocate<TComponent>([NotNull] IAsset asset, [NotNull] IGameObject parent,
            Vector3 position)
            where TComponent : class;
        void Release([NotNull] IGameObject gameObject);
        void ClearOld();
        int GetCapacity([NotNull] IAsset asset);
        /// <summary>
        /// Fills a dictionary the caller supplies, keyed by asset, so one buffer can be reused
        /// across calls.
        /// </summary>
        void GetCapacities([NotNull] Dictionary<IAsset, int> buffer);
    }
}
