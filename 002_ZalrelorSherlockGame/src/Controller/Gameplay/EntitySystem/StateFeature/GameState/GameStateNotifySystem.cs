/*
 * Calls an optional trigger whenever an entity enters the state context's game state group.
 * Initialize subscribes only when a trigger was supplied, and it stores the group only after
 * subscribing. TearDown unsubscribes through that stored group, so it does nothing if Initialize
 * never subscribed or was never called.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.GameState
{
    public class GameStateNotifySystem : IGameStateNotifySystem
    {
        private StateContext _stateContext;
        private ITriggerable _stateTrigger;
        private IGroup<StateEntity> _gameStateGroup;

        public GameStateNotifySystem([NotNull] StateContext stateContext, [CanBeNull] ITriggerable stateTrigger)
        {
            _stateContext = stateContext ?? throw new ArgumentNullException(nameof(stateContext));
            _stateTrigger = stateTrigger;
        }

        public void Initialize()
        {
            if (_stateTrigger != null)
            {
                var gameStateGroup = _stateContext.GetGroup(StateMatcher.GameState);
                gameStateGroup.OnEntityAdded += OnGameStateAdded;
                _gameStateGroup = gameStateGroup;
            }
        }

        public void TearDown()
        {
            var gameStateGroup = _gameStateGroup;
            if (gameStateGroup != null)
            {
                gameStateGroup.OnEntityAdded -= OnGameStateAdded;
            }
        }

        /// <summary>
        /// The handler ignores which entity or component caused the event; each add fires the
        /// trigger exactly once.
        /// </summary>
        private void OnGameStateAdded(IGroup<StateEntity> group, StateEntity entity, int index, IComponent component)
        {
            _stateTrigger?.Invoke();
        }
    }
}
