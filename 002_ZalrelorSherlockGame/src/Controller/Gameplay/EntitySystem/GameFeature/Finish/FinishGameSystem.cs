/*
 * Ends the session once the state context reaches Failed or Finished, and then takes back the
 * result. Execute runs the finish once, guarded by isStateProcessed. It gathers the turn count,
 * the reason and the coin bonus, adds a PendingRequest FinishGame to the game-state entity, and
 * hands itself to the finisher as the handler. Finished is that handler's callback: for a
 * completed level it moves FinishGame to RequestComplete with the leave delegate and gives the
 * prizes to the level-complete view.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Prize;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish
{
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

    public class FinishGameSystem : SystemBase, IFinishGameSystem, IFinishGameHandler
    {
        private GameContext _gameContext;
        private StateContext _stateContext;
        private ViewContext _viewContext;
        
        private IGameplayFinisher _finisher;
        
        public FinishGameSystem([NotNull] GameContext gameContext, [NotNull] StateContext stateContext,
            [NotNull] ViewContext viewContext, [NotNull] IGameplayFinisher finisher)
        {
            if (gameContext == null) throw new ArgumentNullException(nameof(gameContext));
            if (stateContext == null) throw new ArgumentNullException(nameof(stateContext));
            if (finisher == null) throw new ArgumentNullException(nameof(finisher));
            
            _gameContext = gameContext;
            _stateContext = stateContext;
            _viewContext = viewContext ?? throw new ArgumentNullException(nameof(viewContext));
            _finisher = finisher;
        }

        public void Execute()
        {
            var context = _gameContext;
            var stateContext = _stateContext;
            // With no game state, 0 is used, which matches neither Failed nor Finished.
            var stateCurrent = stateContext.hasGameState ? stateContext.gameState.current : 0;
            // isFinished is true for the Failed state, and isComplete is true for Finished.
            var isFinished = stateCurrent == GameState.Failed;
            var isComplete = stateCurrent == GameState.Finished;
            
            if ((isComplete || isFinished) && !stateContext.isStateProcessed)
            {
                stateContext.isStateProcessed = true;
                
                var turnCounter = context.hasTurnCounter ? context.turnCounter.turnCount : 0;
                // On a fail, a reason stored on the game-state entity overrides the default
                // Fail.
                var reason = isFinished ? FinishGameReason.Fail : FinishGameReason.Complete;
                if (isFinished)
                {
                    var gameState = _stateContext.gameStateEntity;
                    if (gameState != null && gameState.hasFinishGameReason)
                    {
                        reason = gameState.finishGameReason.reason;
                    }
                }
                var defaultCoins = stateContext.hasCollectedCoins ? stateContext.collectedCoins.bonus : 0;
                
                // The pending FinishGame is added before the finisher is called. That way, a call
                // to Finished, even one made before FinishGame returns, finds the PendingRequest
                // state it requires.
                _stateContext.gameStateEntity.AddFinishGame(GameFinishState.PendingRequest, null);
                _finisher.FinishGame(this, turnCounter, defaultCoins, reason);
            }
        }

        public void Finished([NotNull] [ItemNotNull] IReadOnlyList<IPrize> prizeList,  ILeaveGameDelegate leaveGameDelegate,
            Action consumePrize)
        {
            if (consumePrize == null) throw new ArgumentNullException(nameof(consumePrize));
            
            var stateContext = _stateContext;
            
            var stateCurrent = stateContext.hasGameState ? stateContext.gameState.current : 0;
            // Only a completed level is handled here. For Failed or any other state, the call
            // returns with no change and no log.
            if (stateCurrent == GameState.Finished)
            {
                if (!_stateContext.hasFinishGame)
                {
                    LogError("Call Finished while there is no finish game info", nameof(Finished));
                    return;
                }

                // A second call after RequestComplete, or a call in any other state, is logged and
                // ignored. The component therefore moves to RequestComplete at most once per
                // finish.
                if (_stateContext.finishGame.state != GameFinishState.PendingRequest)
                {
                    LogError("Call Finished in invalid finish game state <" + _stateContext.finishGame.state + ">", nameof(Finished));
                    return;
                }

                _stateContext.gameStateEntity.ReplaceFinishGame(GameFinishState.RequestComplete, leaveGameDelegate);
                
                // Without a level-complete view, the prizes and consumePrize are not passed on.
                if (_viewContext.hasLevelCompleteView)
                {
                    _viewContext.levelCompleteView.value.SetPrizes(prizeList, consumePrize);
                }
            }
        }
    }
}
