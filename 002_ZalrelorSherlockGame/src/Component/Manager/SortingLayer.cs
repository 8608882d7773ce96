using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Слой для Unity-спрайта.
    /// </summary>
    public struct SortingLayer {
        /// <summary>
        /// Имя слоя.
        /// </summary>
        [CanBeNull]
        public readonly string name;

        /// <summary>
        /// Приоритет внутри слоя.
        /// </summary>
        public readonly int? order;

        /// <summary>
        /// Both values may be null; with both null the layer means no sorting group.
        /// </summary>
        public SortingLayer([CanBeNull] string layerName, int? sortingOrder) {
            name = layerName;
            order = sortingOrder;
        }
    }
}
