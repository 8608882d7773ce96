/*
 * Extension methods that convert between the sorting-group values of IObjectManager and the
 * SortingLayer struct. GetSortingLayer reads the layer name and order through out parameters, and
 * SetSortingLayer either writes them or removes the group.
 */
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    public static class ObjectManagerExtension {
        /// <summary>
        /// Получает слой для спрайта.
        /// </summary>
        public static SortingLayer GetSortingLayer([NotNull] this IObjectManager objectManager,
            [NotNull] IGameObject gameObject) {
            if (objectManager == null) {
                throw new ArgumentNullException(nameof(objectManager));
            }

            if (gameObject == null) {
                throw new ArgumentNullException(nameof(gameObject));
            }

            // When GetSortingGroup reports false, default is returned, which is a SortingLayer
            // with a null name and a null order.
            if (objectManager.GetSortingGroup(gameObject, out var layer, out var order)) {
                return new SortingLayer(layer, order);
            }
            return default;
        }

        /// <summary>
        /// Устанавливает слой для спрайта.
        /// </summary>
        public static void SetSortingLayer([NotNull] this IObjectManager objectManager,
            [NotNull] IGameObject gameObject, SortingLayer sortingLayer) {
            if (objectManager == null) {
                throw new ArgumentNullException(nameof(objectManager));
            }

            if (gameObject == null) {
                throw new ArgumentNullException(nameof(gameObject));
            }

            // A layer whose name and order are both null, such as the default from
            // GetSortingLayer, removes the group instead of setting it. This way a missing group
            // reads back and writes back as missing.
            if (sortingLayer.name != null || sortingLayer.order != null) {
                objectManager.SetSortingGroup(gameObject, sortingLayer.name, sortingLayer.order);
            } else {
                objectManager.RemoveSortingGroup(gameObject);
            }
        }
    }
}
