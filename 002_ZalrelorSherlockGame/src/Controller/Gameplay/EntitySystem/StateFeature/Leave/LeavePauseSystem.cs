/*
 * On each execute, pauses gameplay once the game state is Leave, by setting the context's pause
 * flag if it is not already set.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Leave
{
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

    public class LeavePauseSystem : SystemBase, ILeavePauseSystem
    {
        private StateContext _stateContext;

        public LeavePauseSystem([NotNull] StateContext stateContext)
        {
            if (stateContext == null) throw new ArgumentNullException(nameof(stateContext));

            _stateContext = stateContext;
        }

        public void Execute()
        {
            var context = _stateContext;
            if (context.IsGameStateOneOf(GameState.Leave) && !context.isGameplayPause)
                context.isGameplayPause = true;
        }
    }
}
