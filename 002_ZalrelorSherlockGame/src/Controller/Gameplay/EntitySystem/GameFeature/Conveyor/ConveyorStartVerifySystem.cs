/*
 * Starts the conveyor when a ConveyorActivate action is waiting and the game can accept it.
 * Execute runs every call. Only while the game state is Playing, BoosterActivating or OutOfMoves
 * and the field is idle does it consume the pending action and set the conveyor active flag.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Conveyor
{
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

    public class ConveyorStartVerifySystem : IConveyorStartVerifySystem
    {
        private GameContext _gameContext;
        private StateContext _stateContext;

        private IGroup<StateEntity> _startActions;

        public ConveyorStartVerifySystem([NotNull] StateContext stateContext,
            [NotNull] GameContext gameContext)
        {
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }

            if (gameContext == null)
            {
                throw new ArgumentNullException(nameof(gameContext));
            }

            _stateContext = stateContext;
            _gameContext = gameContext;
            // The group is built once and Execute reads its current count on each call.
            _startActions = _stateContext.GetGroup(new ActionTypeMatcher(ActionType.ConveyorActivate));
        }

        public void Execute()
        {
            if (_stateContext.IsGameStateOneOf(GameState.Playing, GameState.BoosterActivating, GameState.OutOfMoves)
                && _gameContext.isFieldIdle
                && _startActions.count > 0)
            {
                // GetSingleEntity expects exactly one pending action, and destroying it keeps the
                // same action from starting the conveyor again.
                _startActions.GetSingleEntity().isDestroyed = true;
                _stateContext.isConveyorActive = true;
            }
        }
    }
}
