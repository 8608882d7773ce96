/*
 * Drives the bonus-move phase on every execute call, without a collector. It acts only while the
 * game state is BonusActivation, the field is idle, and no combo or pending activation intent is
 * left on the board; it then compares the moves available with those already used. Each leftover
 * move becomes a bonus-move activation action in the state context, which needs a target before
 * BonusMovesActivationIntentSystem turns it into a board intent. When no moves are left it
 * requests the finished-game state once.
 */
using System;
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

    public class BonusMovesActivationSystem:IBonusMovesActivationSystem
    {
        private StateContext _stateContext;
        private GameContext _gameContext;
        /// <summary>
        /// Holds every entity carrying an IComboComponent implementation; while this group is
        /// non-empty, bonus moves wait.
        /// </summary>
        private IGroup<GameEntity> _comboGroup;
        /// <summary>
        /// Holds entities marked for activation but not yet resolved; a non-zero count also holds
        /// back new actions.
        /// </summary>
        private IGroup<GameEntity> _intentGroup;

        public BonusMovesActivationSystem([NotNull]GameContext gameContext, [NotNull]StateContext stateContext)
        {
            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));
            
            if (stateContext == null)
                throw new ArgumentNullException(nameof(stateContext));
            
            _stateContext = stateContext;
            _gameContext = gameContext;
            
            _comboGroup = gameContext.GetGroup(InterfaceMatcher.AnyImplOf<IComboComponent>(gameContext));
            _intentGroup = gameContext.GetGroup(GameMatcher.BonusMoveActivationIntent);
        }

        public void Execute()
        {
            var stateContext = _stateContext;
            var gameContext = _gameContext;
            var inActivationState = stateContext.hasGameState && stateContext.gameState.current == GameState.BonusActivation;
            var isIdle = _gameContext.isFieldIdle;
            
            if (!inActivationState || !isIdle)  
                return;
            
            var combosCount = _comboGroup.count;
            var intentsCount = _intentGroup.count;
            
            // Both groups must be empty and both the moves state and the turn counter present;
            // otherwise nothing happens on this call, and the check repeats on the next one.
            if (combosCount <= 0 && intentsCount <= 0 && stateContext.hasMovesState && gameContext.hasTurnCounter) 
            {
                var movesState = stateContext.movesState;
                var fullCount = movesState.count;
                var addedCount = movesState.addedCount;
                var turnCount = gameContext.turnCounter.turnCount;
                var activatedCount = movesState.activatedCount;
                // Example: count 20, addedCount 5, turnCount 18 and activatedCount 0 leave 7
                // moves, so seven actions are created in a single call. A result of 0 or below
                // ends the game instead.
                var remainsMoves = fullCount + addedCount - turnCount - activatedCount;
                
                if (remainsMoves > 0)
                {
                    for (int i = 0; i < remainsMoves; i++)
                    {
                        var actionIntent = stateContext.CreateEntity();
                        actionIntent.AddAction(ActionType.BonusMovesActivation, -1);
                        
                        // The action has no target component yet, so
                        // BonusMovesActivationIntentSystem passes it by until one is added.
                        actionIntent.AddSelectTarget(SelectTargetType.Default);
                        actionIntent.isFieldIdleAffect = true;
                    }
                }
                else
                {
                    CreateFinishedGameIntent(stateContext);
                }
            }
        }

        private void CreateFinishedGameIntent(StateContext stateContext)
        {
            // The group check keeps a single finished-game intent even though this method can run
            // on many calls while the conditions hold.
            if (stateContext.GetGroup(StateMatcher.FinishedGameStateIntent).count<=0)
                stateContext.CreateEntity().isFinishedGameStateIntent = true;
        }
    }
}
