/*
 * Watches the turn counter and asks for the switch to the OutOfMoves game state. When the game is
 * Playing, no moves are available and no moves are being added, it creates an out-of-moves intent
 * entity and clears the selected item. The state change itself is carried out from the intent, not
 * here.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Moves
{
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

    public class OutOfMovesSystem : ReactiveSystem<GameEntity>, IOutOfMovesSystem
    {
        private GameContext _gameContext;
        private readonly StateContext _stateContext;

        public OutOfMovesSystem([NotNull] GameContext gameContext,
                                [NotNull] StateContext stateContext)

                : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            if (stateContext == null)
                throw new ArgumentNullException(nameof(stateContext));
            _gameContext = gameContext;
            _stateContext = stateContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            // Fires whenever TurnCounter is added or replaced, so a check follows each turn.
            return context.CreateCollector(GameMatcher.TurnCounter);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasTurnCounter;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var gameContext = _gameContext;
            var stateContext = _stateContext;

            // Both the moves state and the turn counter must be present before the available count
            // is computed.
            if (stateContext.hasMovesState && gameContext.hasTurnCounter)
            {
                var availMoves = stateContext.GetAvailableMovesCount(gameContext);

                // Example: with the game Playing, an available count of 0 and no add in progress,
                // the intent is created; with 1 move left, or once the state has left Playing, it
                // is not.
                if (stateContext.hasGameState &&
                    stateContext.gameState.current == GameState.Playing &&
                    availMoves <= 0 &&
                    !stateContext.IsMovesAdding())
                {
                    stateContext.CreateEntity().isOutOfMovesGameStateIntent = true;
                    // Clears the selection so that no item stays picked when the game leaves play.
                    gameContext.ResetSelectedItem();
                }
            }
        }
    }
}
