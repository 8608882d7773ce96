/*
 * Shows or hides a single selection marker view and moves it over the currently selected game
 * entity. It reacts to any entity gaining or losing the Selected component. It then reads the
 * context's one selected entity instead of the collected list, so several changes in one frame
 * collapse into a single update that reflects the final state.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Selection;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Selection {
    public class SelectionViewSystem : ReactiveSystem<GameEntity>, ISelectionViewSystem {
        private IFieldView _fieldView;
        private IView _selectionView;
        private GameContext _gameContext;

        public SelectionViewSystem([NotNull] GameContext gameContext,
            [NotNull] IFieldView fieldView,
            [NotNull] IView selectionView) : base(gameContext ?? throw new ArgumentNullException("gameContext")) {
            if (fieldView == null) throw new ArgumentNullException("fieldView");
            if (selectionView == null) throw new ArgumentNullException("selectionView");
            _fieldView = fieldView;
            _gameContext = gameContext;
            _selectionView = selectionView;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
            return context.CreateCollector(GameMatcher.Selected.AddedOrRemoved());
        }

        protected override bool Filter(GameEntity entity) {
            // Removals must pass too, since losing the selection is what hides the marker.
            return true;
        }

        protected override void Execute(List<GameEntity> entities) {
            var selectedEntity = _gameContext.selectedEntity;
            if (selectedEntity != null && selectedEntity.hasPosition) {
                _selectionView.SetActive(true);
                // The marker is placed only when Selected changes; if the entity later moves
                // without a Selected change, the marker is not repositioned here.
                _selectionView.position = _fieldView.FieldPointToView(selectedEntity.position.value);
            } else {
                _selectionView.SetActive(false);
            }
        }
    }
}
