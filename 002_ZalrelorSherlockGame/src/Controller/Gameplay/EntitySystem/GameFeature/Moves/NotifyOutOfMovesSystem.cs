/*
 * Starts the out-of-moves episode when the field settles. When the FieldIdle flag appears, the
 * game state is OutOfMoves, no out-of-moves entity exists yet and no moves are being added, it
 * creates a state entity whose OutOfMoves state is Default. ApplyOutOfMovesSystem then shows the
 * add-moves window for that entity.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Moves
{
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

    /// <summary>
    /// Система, создающая состояние окончания ходов, когда поле в покое.
    /// </summary>
    public class NotifyOutOfMovesSystem : ReactiveSystem<GameEntity>, INotifyOutOfMovesSystem
    {
        private readonly StateContext _stateContext;

        public NotifyOutOfMovesSystem([NotNull] GameContext gameContext,
                                      [NotNull] StateContext stateContext)

                : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            if (stateContext == null)
                throw new ArgumentNullException(nameof(stateContext));

            _stateContext = stateContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            // Fires when the FieldIdle flag is set, not on every frame that the field stays idle.
            return context.CreateCollector(GameMatcher.FieldIdle);
        }

        protected override bool Filter(GameEntity entity)
        {
            // The flag may have been cleared again between collection and Execute.
            return entity.isFieldIdle;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var stateContext = _stateContext;
            // The hasOutOfMoves check prevents a second episode while one is open; the
            // IsMovesAdding check defers it while moves are being added.
            if (stateContext.hasGameState &&
                stateContext.gameState.current == GameState.OutOfMoves &&
                !stateContext.hasOutOfMoves &&
                !stateContext.IsMovesAdding())
            {
                stateContext.CreateEntity().AddOutOfMoves(OutOfMovesState.Default);
            }
        }
    }
}
