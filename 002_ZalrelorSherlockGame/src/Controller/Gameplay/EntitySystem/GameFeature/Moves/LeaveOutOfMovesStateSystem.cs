/*
 * Ends an out-of-moves episode once its state reaches Leaving and no lock is set. It records the
 * leave in gameplay history. It then creates either a playing-state intent, when moves remain or
 * are being added, or a failed intent with the OutOfMoves reason. Finally, it marks the handled
 * state entities destroyed. The lock flag is maintained by LockLeaveOutOfMovesStateSystem, which
 * holds this step back while add-bonus or add-moves animations run.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Gameplay.History;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Moves
{
    public class LeaveOutOfMovesStateSystem : ReactiveSystemBase<StateEntity>, ILeaveOutOfMovesStateSystem
    {
        private readonly IGameplayHistoryController _gameplayHistoryController;
        private GameContext _gameContext;
        private StateContext _stateContext;

        public LeaveOutOfMovesStateSystem([NotNull] IGameplayHistoryController gameplayHistoryController,
                                          [NotNull] StateContext stateContext,
                                          [NotNull] GameContext gameContext)

                : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
            if (gameplayHistoryController == null)
                throw new ArgumentNullException(nameof(gameplayHistoryController));
            if (stateContext == null)
                throw new ArgumentNullException(nameof(stateContext));
            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));

            _gameplayHistoryController = gameplayHistoryController;
            _stateContext = stateContext;
            _gameContext = gameContext;
        }

        /// <summary>
        /// Locked and Destroyed are NoneOf terms, so clearing the lock brings the entity back into
        /// the matched group. That fires the collector again, and a Leaving entity held back by the
        /// lock is handled once the lock lifts.
        /// </summary>
        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return context.CreateCollector(
                    StateMatcher
                            .AllOf(
                                    StateMatcher.OutOfMoves
                            )
                            .NoneOf(
                                    StateMatcher.OutOfMovesLocked,
                                    StateMatcher.Destroyed
                            )
            );
        }

        /// <summary>
        /// The collector fires on every add or replace of OutOfMoves, including Default, Processing
        /// and Ready2Leave, so only Leaving is let through here.
        /// </summary>
        protected override bool Filter(StateEntity entity)
        {
            return entity.hasOutOfMoves &&
                    entity.outOfMoves.state == OutOfMovesState.Leaving &&
                    !entity.isOutOfMovesLocked &&
                    !entity.isDestroyed;
        }

        protected override void Execute(List<StateEntity> entities)
        {
            var stateContext = _stateContext;

            // Computed once for the whole batch; at most one intent is created per call, whatever
            // the number of collected entities.
            var availMoves = stateContext.GetAvailableMovesCount(_gameContext);
            // Recorded on both branches, before the outcome is chosen.
            _gameplayHistoryController.OutOfMovesLeft();
            // Play continues with zero moves if moves are being added, so a pending add does not
            // end the game.
            if (availMoves > 0 || stateContext.IsMovesAdding())
            {
                // Продолжаем играть.
                var entity = stateContext.CreateEntity();
                entity.isPlayingGameStateIntent = true;
            }
            else
            {
                // Завершаем.
                var stateEntity = stateContext.CreateEntity();
                stateEntity.isFailedGameStateIntent = true;
                stateEntity.AddFinishGameReason(FinishGameReason.OutOfMoves);
            }

            // Every collected entity is marked, and the Destroyed term then keeps it out of the
            // trigger.
            entities.MarkDestroyed();
        }
    }
}
