/*
 * Keeps the game panel's move counter in step with the move state. Initialize shows the full
 * budget, count plus addedCount, when moves state exists. Execute then shows the remaining moves
 * on each run. It keeps the last shown value during bonus activation, once out of moves, and when
 * either the moves state or the turn counter is missing.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel;
using JetBrains.Annotations;
using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.UI
{
    public class UIMoveCountUpdateSystem : IUIMoveCountUpdateSystem
    {
        private IUIGamePanel _gamePanel;
        private StateContext _stateContext;
        private GameContext _gameContext;

        public UIMoveCountUpdateSystem(
            [NotNull] IUIGamePanel gamePanel,
            [NotNull] GameContext gameContext,
            [NotNull] StateContext stateContext)
        {
            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));

            if (stateContext == null)
                throw new ArgumentNullException(nameof(stateContext));

            if (gamePanel == null)
                throw new ArgumentNullException(nameof(gamePanel));

            _stateContext = stateContext;
            _gameContext = gameContext;
            _gamePanel = gamePanel;
        }

        public void Initialize()
        {
            var stateContext = _stateContext;
            if (stateContext.hasMovesState)
            {
                var moves = stateContext.movesState;
                var count = moves.count;
                var addedCount = moves.addedCount;
                // The initial display ignores turns already taken. With count 20 and addedCount 5
                // the panel shows 25.
                _gamePanel.moveCount = count + addedCount;
            }
        }

        public void Execute()
        {
            var stateContext = _stateContext;
            // The turn counter is optional on the game context, and null here skips the update
            // below.
            var turnCounter = _gameContext.hasTurnCounter ? _gameContext.turnCounter : null;

            var isInBonusActivationState =
                stateContext.hasGameState && stateContext.gameState.current == GameState.BonusActivation;
            var isOutOfMove = stateContext.IsOutOfMovesState();
            if (!isInBonusActivationState && !isOutOfMove && stateContext.hasMovesState && turnCounter != null)
            {
                var moves = stateContext.movesState;
                var count = moves.count;
                var addedCount = moves.addedCount;
                var turnCount = turnCounter.turnCount;
                var activatedCount = moves.activatedCount;

                // Turns played and activated moves are subtracted from the total. For example,
                // count 20, addedCount 5, turnCount 7 and activatedCount 2 gives 16. No clamping
                // is applied, so the shown value follows the arithmetic even below zero.
                _gamePanel.moveCount = count + addedCount - turnCount - activatedCount;
            }
        }
    }
}
