/*
 * Named shortcuts that test the current game state held in the state context. Each shortcut goes
 * through IsState, which rejects a null context or GameState.None and returns false while no game
 * state is set. IsAnyStateOf runs the same test against a list of states.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension
{
    public static class GameStateContextExtension
    {
        public static bool IsPlayingState([NotNull] this StateContext stateContext)
        {
            return stateContext.IsState(GameState.Playing);
        }

        public static bool IsBoosterActivatingState([NotNull] this StateContext stateContext)
        {
            return stateContext.IsState(GameState.BoosterActivating);
        }

        public static bool IsGoalsCompletedState([NotNull] this StateContext stateContext)
        {
            return stateContext.IsState(GameState.GoalsCompleted);
        }

        public static bool IsBonusActivationState([NotNull] this StateContext stateContext)
        {
            return stateContext.IsState(GameState.BonusActivation);
        }

        public static bool IsOutOfMovesState([NotNull] this StateContext stateContext)
        {
            return stateContext.IsState(GameState.OutOfMoves);
        }

        public static bool IsState([NotNull] this StateContext stateContext, GameState state)
        {
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }

            if (state == GameState.None)
            {
                // Asking for None throws; a missing state is found through hasGameState instead.
                throw new ArgumentOutOfRangeException(nameof(state));
            }

            // Without a gameState component, every query returns false whatever state was asked
            // for.
            return stateContext.hasGameState && stateContext.gameState.current == state;
        }

        public static bool IsAnyStateOf([NotNull] this StateContext stateContext, [NotNull] GameState[] states)
        {
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }

            if (states == null)
            {
                throw new ArgumentNullException(nameof(states));
            }

            // The array must not be null; the test passes when the current state equals any listed
            // entry.
            return stateContext.hasGameState && states.Contains(stateContext.gameState.current);
        }
    }
}
