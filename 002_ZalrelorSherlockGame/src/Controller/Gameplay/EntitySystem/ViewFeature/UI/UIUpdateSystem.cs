/*
 * Hides the accumulative bonus panel once any goals are completed. Initialize creates a state
 * entity carrying this system as an any-goals-completed listener and remembers its id. TearDown
 * finds that entity again by id and removes the listener, doing nothing if the entity no longer
 * exists.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.UI {
    public class UIUpdateSystem : IUIUpdateSystem,
                                      IAnyGoalsCompletedListener {
        
        private int          _listenerId;
        private StateContext _stateContext;
        private IGameUIController _gameUIController;
        
        public UIUpdateSystem([NotNull] IGameUIController gameUIController, [NotNull] StateContext stateContext) {
            if (gameUIController == null) throw new ArgumentNullException("gameUIController");
            if (stateContext == null) throw new ArgumentNullException();
            _gameUIController = gameUIController;
            _stateContext     = stateContext;
        }
        
        public void Initialize() {
            var entity = _stateContext.CreateEntity();
            // The id, not the entity, is kept so TearDown can tolerate the entity having been
            // removed in the meantime.
            _listenerId = entity.GetId();
            entity.AddAnyGoalsCompletedListener(this);
        }
        
        public void OnAnyGoalsCompleted(StateEntity entity) {
            // This only hides the panel; nothing here shows it again.
            _gameUIController.SetAccumulativeBonusPanelVisibility(false);
        }
        
        public void TearDown() {
            var entity = _stateContext.GetEntityWithId(_listenerId);
            if (entity != null) entity.RemoveAnyGoalsCompletedListener(this);
        }
    }
}
