/*
 * Assigns each game element view a sorting layer and order once its view exists. It listens to a
 * group of game element views that have a view, are not destroyed and have no ViewSortingGroup
 * yet. When one enters, it looks up the matching game entity by id and picks the layer and index
 * from that entity's layer components. It records them as ViewSortingGroup on the view entity and
 * applies them to the game object through the object manager. Initialize must run before TearDown,
 * which detaches the handler.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sorting {
    public class SortingElementViewSystem : ISortingElementViewSystem {
        private IObjectManager _objectManager;
        private GameContext _gameContext;
        private ViewContext _viewContext;

        private IGroup<ViewEntity> _viewGroup;

        public SortingElementViewSystem([NotNull] IObjectManager objectManager, [NotNull] GameContext gameContext,
            [NotNull] ViewContext viewContext) {
            if (objectManager == null) throw new ArgumentNullException("objectManager");
            if (gameContext == null) throw new ArgumentNullException("gameContext");
            if (viewContext == null) throw new ArgumentNullException("viewContext");

            _objectManager = objectManager;
            _gameContext = gameContext;
            _viewContext = viewContext;
        }


        public void Initialize() {
            _viewGroup = _viewContext.GetGroup(ViewMatcher.AllOf(ViewMatcher.GameElement,
                ViewMatcher.View).NoneOf(ViewMatcher.Destroyed, ViewMatcher.ViewSortingGroup));
            _viewGroup.OnEntityAdded += ViewGroupOnEntityAdded;
        }

        public void TearDown() {
            _viewGroup.OnEntityAdded -= ViewGroupOnEntityAdded;
        }

        private void ViewGroupOnEntityAdded(IGroup<ViewEntity> group, ViewEntity entity, int index,
            IComponent component) {
            var objectManager = _objectManager;
            var gameEntity = _gameContext.GetEntityWithId(entity.gameElement.gameElementId);
            var gameObject = entity.view.gameObject;
            if (gameObject != null) {
                int sortingIndex;
                var layerName = GetSortingLayerName(gameEntity, out sortingIndex);
                // Adding ViewSortingGroup makes the entity fail the group's NoneOf condition, so
                // it leaves the group and is not sorted again.
                entity.ReplaceViewSortingGroup(layerName, sortingIndex);
                objectManager.SetSortingGroup(gameObject, layerName, sortingIndex);
            }
        }

        /// <summary>
        /// Lower structure and substrate indices are inverted, so a higher index draws further
        /// back: lower structure index 5 gives 32762, and index 6 gives 32761. Upper structure and
        /// cover indices are used as they are. A structure-layer entity with neither position keeps
        /// the lower layer name and index 0. Entities with no layer component go to the main layer
        /// with index 1.
        /// </summary>
        private string GetSortingLayerName(GameEntity entity, out int sortingIndex) {
            sortingIndex = 0;
            string layerName;
            if (entity.isFieldStructureLayer) {
                layerName = "Gameplay - Structure - Lower - Elements";
                if (entity.hasStructureLowerPosition) {
                    sortingIndex = 32767 - (int) entity.structureLowerPosition.index;
                } else if (entity.hasStructureUpperPosition) {
                    layerName = "Gameplay - Structure - Upper - Elements";
                    sortingIndex = (int) entity.structureUpperPosition.index;
                }
            } else if (entity.hasSubstrateLayer) {
                layerName = "Gameplay - Substrate - Elements";
                sortingIndex = 32767 - (int) entity.substrateLayer.index;
            } else if (entity.hasCoverLayer) {
                layerName = "Gameplay - Cover - Elements";
                sortingIndex = (int) entity.coverLayer.index;
            } else {
                layerName = "Gameplay - MainLayer - Elements";
                sortingIndex = 1;
            }

            return layerName;
        }
    }
}
