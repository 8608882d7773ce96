/*
 * Helpers over the state context for move counts, game state checks, color probability and hit
 * requests. Added moves are tracked in the movesState component separately from the base count.
 * The available count combines both with the turn counter kept in the game context. The other
 * helpers create or query state entities: a radial hit linked to its source by id, the single
 * color probability entity, and pending AddMoves entities.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension
{
    public static class StateContextExtension
    {
        public static void AddMoves([NotNull] this StateContext stateContext, int count)
        {
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }
            
            // Zero and negative counts throw before any state is read.
            if (count < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(count), count, "count should be positive");
            }
            
            // Without a movesState component the call does nothing. Otherwise only addedCount
            // grows; the base count and the other counters are copied unchanged.
            if (stateContext.hasMovesState)
            {
                var state = stateContext.movesState;
                stateContext.ReplaceMovesState(state.count, state.addedCount + count, state.activatedCount, state.outOfMovesCount);
            }
        }
        
        public static int GetAvailableMovesCount([NotNull] this StateContext stateContext, [NotNull] GameContext gameContext)
        {
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }

            if (gameContext == null)
            {
                throw new ArgumentNullException(nameof(gameContext));
            }
            
            // Expects movesState here and turnCounter in the game context. For example, base 20,
            // added 5 and 23 turns give 2; nothing clamps the result, so more turns than moves
            // give a negative number.
            var movesState = stateContext.movesState;

            var count = movesState.count;
            var addedCount = movesState.addedCount;
            var turnCount = gameContext.turnCounter.turnCount;

            return count + addedCount - turnCount;
        }

        public static bool IsGameStateOneOf([NotNull] this StateContext stateContext, params GameState[] states)
        {
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }

            // Returns false when no game state is set, without looking at the list.
            return stateContext.hasGameState && states.Contains(stateContext.gameState.current);
        }

        [CanBeNull]
        public static IProbabilitySet GetCurrentColorProbabilitySet([NotNull] this StateContext stateContext)
        {
            if (stateContext == null) throw new ArgumentNullException(nameof(stateContext));

            // GetSingleEntity gives null when no entity has ColorProbability, and ?. then turns
            // the result into null.
            var entity = stateContext.GetGroup(StateMatcher.ColorProbability).GetSingleEntity();
            return entity?.colorProbability.value;
        }

        public static StateEntity CreateRadialHit(
            [NotNull] this StateContext stateContext,
            [NotNull] GameEntity sourceEntity,
            Position center,
            HitRadius radius)
        {
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }

            if (sourceEntity == null)
            {
                throw new ArgumentNullException(nameof(sourceEntity));
            }

            var stateEntity = stateContext.CreateEntity();
            stateEntity.AddRadialHit(center, radius);
            // The source is stored by id; GetId gives the source an id from its creationIndex if
            // it has none yet.
            stateEntity.AddSource(sourceEntity.GetId());

            return stateEntity;
        }

        /// <summary>
        /// Вернет true если прибавлялись ходы.
        /// </summary>
        public static bool IsMovesAdding([NotNull] this StateContext stateContext)
        {
            if (stateContext == null) throw new ArgumentNullException(nameof(stateContext));

            // Counts AddMoves entities that are not yet marked Destroyed, so a request that is
            // already being removed no longer counts.
            var addMovesMatcher = StateMatcher.AllOf(StateMatcher.AddMoves);

            return stateContext.GetGroup(addMovesMatcher.NoneOf(StateMatcher.Destroyed)).count > 0;
        }
        
        public static void ReplaceFinishGameState([NotNull] this StateContext stateContext, GameFinishState newState)
        {
            // Without a finishGame component nothing changes. Otherwise only the state is
            // replaced, and the stored leaveGameDelegate is carried over.
            if (stateContext.hasFinishGame)
            {
                var leaveGameDelegate = stateContext.finishGame.leaveGameDelegate;
                stateContext.finishGameEntity.ReplaceFinishGame(newState, leaveGameDelegate);
            }
        }
    }
}
