/*
 * Records, per asset, the lowest idle count the pool reported since the last Reset, and from it
 * derives how many objects were in use at most. Reset seeds the record from the pool, the pool's
 * Allocate lowers it through UpdateState, and GetStat and GetAllStat compare it with the current
 * idle count. The state is static and shared by all callers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Resources;

namespace Zalrelor.Sherlock.Support.Pool
{
    public class GameObjectPoolStat
    {
        /// <summary>
        /// Lowest idle count per asset since Reset; an asset enters when first reported.
        /// </summary>
        private static Dictionary<IAsset, int> _statDictionary = new Dictionary<IAsset, int>();

        public static void Reset([NotNull] IGameObjectPool gameObjectPool)
        {
            if (gameObjectPool == null) throw new ArgumentNullException(nameof(gameObjectPool));

            // GetCapacities clears the buffer as well, so the record is left holding only the
            // pool's current counts.
            _statDictionary.Clear();
            gameObjectPool.GetCapacities(_statDictionary);
        }

        /// <summary>
        /// Keeps the minimum. A report of 2 after a stored 5 stores 2, and a later report of 4
        /// leaves 2. An asset seen for the first time stores whatever count comes in.
        /// </summary>
        public static void UpdateState([NotNull] IAsset asset, int capacity)
        {
            if (asset == null) throw new ArgumentNullException(nameof(asset));

            var dict = _statDictionary;
            if (dict.TryGetValue(asset, out var prevCapacity))
            {
                if (capacity < prevCapacity)
                {
                    dict[asset] = capacity;
                }
            }
            else
            {
                dict[asset] = capacity;
            }
        }

        /// <summary>
        /// Used is the current idle count minus the recorded minimum, clamped at 0. Example: Reset
        /// records 5, allocations drive the minimum to 2, and releases bring the count back to 5,
        /// so GetStat gives used 3 and total 5. With no record, used is 0.
        /// </summary>
        public static (int used, int total) GetStat([NotNull] IAsset asset, [NotNull] IGameObjectPool gameObjectPool)
        {
            if (asset == null) throw new ArgumentNullException(nameof(asset));
            if (gameObjectPool == null) throw new ArgumentNullException(nameof(gameObjectPool));

            var curCapacity = gameObjectPool.GetCapacity(asset);
            var dict = _statDictionary;
            if (dict.TryGetValue(asset, out var defCapacity))
            {
                var diff = curCapacity - defCapacity;
                if (diff < 0) diff = 0;
                return (used: diff, total: curCapacity);
            }
            return (used: 0, total: curCapacity);
        }

        /// <summary>
        /// Lists only assets present in the record, one line each in the form "[type_name]: used
        /// total"; the level number appears only in the header.
        /// </summary>
        public static string GetAllStat([NotNull] IGameObjectPool gameObjectPool, int level)
        {
            if (gameObjectPool == null) throw new ArgumentNullException(nameof(gameObjectPool));

            var builder = new StringBuilder();
            builder.AppendLine($"Asset use stat at level: {level}");
            foreach (var item in _statDictionary)
            {
                var asset = item.Key;
                var (used, total) = GetStat(asset, gameObjectPool);
                builder.Append("[");
                builder.Append(asset.type.ToString());
                builder.Append("_");
                builder.Append(asset.name);
                builder.Append("]: ");
                builder.Append(used.ToString());
                builder.Append(" ");
                builder.AppendLine(total.ToString());
            }
            return builder.ToString();
        }
    }
}
