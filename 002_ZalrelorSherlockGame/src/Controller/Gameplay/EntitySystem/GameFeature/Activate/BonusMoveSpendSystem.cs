/*
 * Counts bonus-move activations. Each game entity newly flagged with the bonus-move activation
 * intent, and not destroyed or spend-locked, adds one to the moves state's activated count.
 * BonusMovesActivationSystem subtracts that count when it works out how many moves remain, so this
 * is the step that spends a move. Only activatedCount changes; the other moves fields are written
 * back with their current values.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    public class BonusMoveSpendSystem : ReactiveSystemBase<GameEntity>
        , IBonusMoveSpendSystem
    {
        private GameContext _gameContext;
        private StateContext _stateContext;

        public BonusMoveSpendSystem([NotNull] GameContext gameContext, [NotNull] StateContext stateContext) :
            base(gameContext ?? throw new System.ArgumentNullException(nameof(gameContext)))
        {
            if (stateContext == null) 
                throw new ArgumentNullException(nameof(stateContext));
            
            _gameContext = gameContext;
            _stateContext = stateContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            var matcher = GameMatcher.AllOf(GameMatcher.BonusMoveActivationIntent).NoneOf(GameMatcher.Destroyed,GameMatcher.SpendBonusMoveLocked);
            return context.CreateCollector(matcher);
        }

        protected override bool Filter(GameEntity entity) =>
            entity.isBonusMoveActivationIntent && !entity.isDestroyed && !entity.isSpendBonusMoveLocked;

        protected override void Execute(List<GameEntity> entities)
        {
            var gameContext = _gameContext;
            var stateContext = _stateContext;
            var count = entities.Count;
            
            // With no moves state nothing is recorded, and the turn-counter replace below is
            // skipped as well.
            if (count > 0 && stateContext.hasMovesState)
            {
                var movesState = stateContext.movesState;
                // Example: with activatedCount 2 and three entities collected in one run,
                // activatedCount becomes 5.
                stateContext.ReplaceMovesState(movesState.count, movesState.addedCount, movesState.activatedCount + count,
                    movesState.outOfMovesCount);
                
                // Replacing the turn counter with its own value leaves the number unchanged but
                // still raises a replace event for anything observing the counter.
                if (gameContext.hasTurnCounter)
                    gameContext.ReplaceTurnCounter(gameContext.turnCounter.turnCount);
            }
        }
    }
}
