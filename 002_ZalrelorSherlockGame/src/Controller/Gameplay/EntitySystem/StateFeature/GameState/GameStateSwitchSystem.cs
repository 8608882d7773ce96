/*
 * Applies requested game state transitions. An intent entity is collected when its intent appears
 * without the matching lock, or when it stops having any game-state lock component. One intent per
 * pass is then applied to the game state entity. Each target state accepts only a fixed list of
 * source states; a request from any other state is logged as an error and ignored. A valid switch
 * swaps the state data components and replaces GameState. Every collected intent is destroyed
 * afterwards.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.GameState {
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

    /// <summary>
    /// Переключатель состояний игры.
    /// </summary>
    /// <remarks>
    /// Срабатывает по наличию интента смены состояния.
    /// </remarks>
    public class GameStateSwitchSystem : ReactiveSystemBase<StateEntity>, IGameStateSwitchSystem {
        private StateContext _stateContext;

        public GameStateSwitchSystem([NotNull] StateContext stateContext) : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext))) {
            _stateContext = stateContext;
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context) {
            // The first ten groups hold entities that have an intent but not its lock, and they
            // are collected on Added. The last group matches any implementation of
            // IGameStateLockedComponent and is collected on Removed, so an intent entity that
            // loses its last lock is collected too.
            return new Collector<StateEntity>(
                new IGroup<StateEntity>[] {
                    CreateTrigger(context, StateMatcher.ReadyGameStateIntent, StateMatcher.ReadyGameStateLocked),
                    CreateTrigger(context, StateMatcher.PassiveBoostersGameStateIntent, StateMatcher.PassiveBoostersGameStateLocked),
                    CreateTrigger(context, StateMatcher.PlayingGameStateIntent, StateMatcher.PlayingGameStateLocked),
                    CreateTrigger(context, StateMatcher.BoosterActivatingGameStateIntent, StateMatcher.BonusActivationGameStateLocked),
                    CreateTrigger(context, StateMatcher.OutOfMovesGameStateIntent, StateMatcher.OutOfMovesGameStateLocked),
                    CreateTrigger(context, StateMatcher.GoalsCompletedGameStateIntent, StateMatcher.GoalsCompletedGameStateLocked),
                    CreateTrigger(context, StateMatcher.BonusActivationGameStateIntent, StateMatcher.BonusActivationGameStateLocked),
                    CreateTrigger(context, StateMatcher.FinishedGameStateIntent, StateMatcher.FinishedGameStateLocked),
                    CreateTrigger(context, StateMatcher.FailedGameStateIntent, StateMatcher.FailedGameStateLocked),
                    CreateTrigger(context, StateMatcher.LeaveGameStateIntent, StateMatcher.LeaveGameStateIntentLocked),
                    CreateTrigger(context, InterfaceMatcher.AnyImplOf<IGameStateLockedComponent>(context))
                },
                new GroupEvent[] {
                    GroupEvent.Added,
                    GroupEvent.Added,
                    GroupEvent.Added,
                    GroupEvent.Added,
                    GroupEvent.Added,
                    GroupEvent.Added,
                    GroupEvent.Added,
                    GroupEvent.Added,
                    GroupEvent.Added,
                    GroupEvent.Added,
                    GroupEvent.Removed
                }
            );
        }

        protected override bool Filter(StateEntity entity) {
            // An entity passes if at least one of its intent flags is set without that intent's
            // own lock. An entity that lost some other lock but is still locked for its own intent
            // is dropped.
            return entity.isReadyGameStateIntent && !entity.isReadyGameStateLocked
                || entity.isPassiveBoostersGameStateIntent && !entity.isPassiveBoostersGameStateLocked
                || entity.isPlayingGameStateIntent && !entity.isPlayingGameStateLocked
                || entity.isBoosterActivatingGameStateIntent && !entity.isBoosterActivatingGameStateLocked
                || entity.isOutOfMovesGameStateIntent && !entity.isOutOfMovesGameStateLocked
                || entity.isGoalsCompletedGameStateIntent && !entity.isGoalsCompletedGameStateLocked
                || entity.isBonusActivationGameStateIntent && !entity.isBonusActivationGameStateLocked
                || entity.isFinishedGameStateIntent && !entity.isFinishedGameStateLocked
                || entity.isFailedGameStateIntent && !entity.isFailedGameStateLocked
                || entity.isLeaveGameStateIntent && !entity.isLeaveGameStateIntentLocked;
        }

        protected override void Execute(List<StateEntity> entities) {
            var context = _stateContext;
            // Returns before the destroy loop, so the collected intents are not destroyed in this
            // case.
            if (!context.hasGameState) {
                this.LogWarn($"Game state entity not found!", nameof(Execute));
                return;
            }

            var gameStateEntity = context.gameStateEntity;
            var gameState = gameStateEntity.gameState.current;
            // Sorting puts a GoalsCompleted intent first, so it wins over other intents collected
            // in the same pass. All other pairs compare equal, so their order is not set by this
            // comparison.
            entities.Sort(this.IntentPriorityComparison);

            // Only this first intent is applied. The others are still destroyed below.
            var entity = entities[0];
            if (entity.isReadyGameStateIntent) {
                SwitchState(gameStateEntity, entity, gameState, GameState.Ready, GameState.Starting);
            }
            else if (entity.isPassiveBoostersGameStateIntent) {
                SwitchState(gameStateEntity, entity, gameState, GameState.PassiveBoosters, GameState.Ready);
            }
            else if (entity.isPlayingGameStateIntent) {
                // Playing is accepted from Ready, PassiveBoosters, BoosterActivating or
                // OutOfMoves. For example, a Playing intent that arrives while the game is in
                // GoalsCompleted is rejected by SwitchState.
                SwitchState(gameStateEntity, entity, gameState, GameState.Playing, GameState.Ready, GameState.PassiveBoosters, GameState.BoosterActivating, GameState.OutOfMoves);
            }
            else if (entity.isBoosterActivatingGameStateIntent && entity.IsBoosterActivatingIntentValid()) {
                SwitchState(gameStateEntity, entity, gameState, GameState.BoosterActivating, GameState.Playing);
            }
            else if (entity.isOutOfMovesGameStateIntent) {
                SwitchState(gameStateEntity, entity, gameState, GameState.OutOfMoves, GameState.Playing);
            }
            else if (entity.isGoalsCompletedGameStateIntent) {
                SwitchState(gameStateEntity, entity, gameState, GameState.GoalsCompleted, GameState.Playing, GameState.BoosterActivating, GameState.OutOfMoves);
            }
            else if (entity.isBonusActivationGameStateIntent) {
                SwitchState(gameStateEntity, entity, gameState, GameState.BonusActivation, GameState.GoalsCompleted);
            }
            else if (entity.isFinishedGameStateIntent) {
                SwitchState(gameStateEntity, entity, gameState, GameState.Finished, GameState.BonusActivation);
            }
            else if (entity.isFailedGameStateIntent) {
                SwitchState(gameStateEntity, entity, gameState, GameState.Failed, GameState.Playing, GameState.OutOfMoves);
            }
            else if (entity.isLeaveGameStateIntent) {
                SwitchState(gameStateEntity, entity, gameState, GameState.Leave, GameState.Failed, GameState.Finished);
            }
            else {
                this.LogWarn("An unexpected entity: " + entity, nameof(Execute));
            }

            // Удаление сущностей с завершенными интентами.
            for (int count = entities.Count, i = 0; i < count; i++) {
                // Applies to every collected entity, including intents that were not applied or
                // were rejected.
                entities[i].Destroy();
            }
        }

        /// <summary>
        /// fromStates lists the current states this transition may start from. The old data is
        /// removed before the copy, so components the intent does not carry do not survive from the
        /// previous state.
        /// </summary>
        private void SwitchState(StateEntity gameStateEntity, StateEntity intentEntity, GameState currentState, GameState destState, params GameState[] fromStates) {
            if (!fromStates.Contains(currentState)) {
                this.LogError($"Attempt to set {destState} game state from {currentState} state", nameof(SwitchState));
                return;
            }

            // Удаляем данные предыдущего состояния
            gameStateEntity.RemoveAnyImplComponent<IGameStateDataComponent>();

            // Копируем данные в новое состояние
            intentEntity.CopyAnyImplComponent<IGameStateDataComponent>(gameStateEntity);
            // GameState is replaced last, with the destination and the state being left. Anything
            // reacting to that change finds the new data already in place.
            gameStateEntity.ReplaceGameState(destState, currentState);
        }

        /// <summary>
        /// Group of entities that have the intent and not its lock.
        /// </summary>
        private IGroup<StateEntity> CreateTrigger(IContext<StateEntity> context, IMatcher<StateEntity> matcher, IMatcher<StateEntity> ignoreMatcher) {
            return CreateTrigger(context, StateMatcher.AllOf(matcher).NoneOf(ignoreMatcher));
        }

        private IGroup<StateEntity> CreateTrigger(IContext<StateEntity> context, IMatcher<StateEntity> matcher) {
            return context.GetGroup(matcher);
        }

        /// <summary>
        /// A negative result puts intentA first. Any GoalsCompleted intent sorts ahead, and two
        /// intents that are not GoalsCompleted compare as equal.
        /// </summary>
        private int IntentPriorityComparison(StateEntity intentA, StateEntity intentB) {
            return intentA.isGoalsCompletedGameStateIntent ? -1 : (intentB.isGoalsCompletedGameStateIntent ? 1 : 0);
        }
    }
}
