/*
 * Marks goal completion once the field is idle. When the FieldIdle flag appears and the game state
 * is GoalsCompleted, it creates a state entity carrying the GoalsCompleted flag. The flag check
 * means later idle events create no duplicate.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Notify
{
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

    /// <summary>
    /// Система, оповещающая об завершении целей.
    /// </summary>
    public class NotifyGoalsCompletedSystem : ReactiveSystem<GameEntity>, INotifyGoalsCompletedSystem
    {
        private readonly StateContext _stateContext;

        public NotifyGoalsCompletedSystem([NotNull] GameContext gameContext,
                                          [NotNull] StateContext stateContext)

                : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            if (stateContext == null)
                throw new ArgumentNullException(nameof(stateContext));

            _stateContext = stateContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            // Waits for the field to settle, so completion is marked only after the field has come
            // to rest.
            return context.CreateCollector(GameMatcher.FieldIdle);
        }

        protected override bool Filter(GameEntity entity)
        {
            // Rechecks the flag, which may have been cleared before Execute.
            return entity.isFieldIdle;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var stateContext = _stateContext;

            // The isGoalsCompleted check keeps the flag entity unique across repeated idle events.
            if (stateContext.hasGameState &&
                stateContext.gameState.current == GameState.GoalsCompleted &&
                !stateContext.isGoalsCompleted)
            {
                stateContext.CreateEntity().isGoalsCompleted = true;
            }
        }
    }
}
