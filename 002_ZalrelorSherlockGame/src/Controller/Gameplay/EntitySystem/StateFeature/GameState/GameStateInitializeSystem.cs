/*
 * Creates one state entity at initialization whose game state is set to Starting, with None passed
 * as the second value.
 */
using System;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.GameState
{
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;
    using Component;

    public class GameStateInitializeSystem : IGameStateInitializeSystem
    {
        private StateContext _stateContext;

        public GameStateInitializeSystem([NotNull] StateContext stateContext)
        {
            // A null context fails here at construction rather than later inside Initialize.
            _stateContext = stateContext ?? throw new ArgumentNullException(nameof(stateContext));
        }

        public void Initialize()
        {
            var ent = _stateContext.CreateEntity();
            ent.AddGameState(GameState.Starting, GameState.None);
        }
    }
}
