/*
 * Consumes SpendBooster request entities, such as the one ApplyBoosterHammerSystem creates after a
 * hit. In the booster-activating state it flags every collected request destroyed, creates a state
 * entity with a playing-state intent, and calls ApplyBooster. In any other state it only logs a
 * warning and leaves the requests alive.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Booster
{
    /// <summary>
    /// Система списания бустера.
    /// </summary>
    /// <remarks>
    /// Применение списания допустимо только в состоянии активации бустера.
    /// </remarks>
    public class SpendBoosterApplySystem : ReactiveSystemBase<GameEntity>, ISpendBoosterApplySystem
    {
#region BasicComponents
        private StateContext _stateContext;

        private IApplyBooster _applyBooster;
#endregion

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public SpendBoosterApplySystem([JetBrains.Annotations.NotNull] IApplyBooster applyBooster, [JetBrains.Annotations.NotNull] GameContext gameContext,
            [JetBrains.Annotations.NotNull] StateContext stateContext) : base(
            gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _applyBooster = applyBooster ?? throw new ArgumentNullException(nameof(applyBooster));
            _stateContext = stateContext ?? throw new ArgumentNullException(nameof(stateContext));
        }

        /// <inheritdoc />
        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.SpendBooster);
        }

        /// <inheritdoc />
        protected override bool Filter(GameEntity entity)
        {
            return entity.isSpendBooster;
        }

        /// <inheritdoc />
        protected override void Execute(List<GameEntity> entities)
        {
            StateContext stateContext = _stateContext;
            if (stateContext.IsBoosterActivatingState())
            {
                // Each request in the batch is destroyed, but ApplyBooster runs once per batch.
                // For example, two spend entities collected together lead to a single ApplyBooster
                // call.
                for (int i = 0, c = entities.Count; i < c; i++)
                {
                    entities[i].isDestroyed = true;
                }

                // The return to play is asked for through a new state entity, the same way
                // CancelBoosterApplySystem does it.
                stateContext.CreateEntity().isPlayingGameStateIntent = true;

                _applyBooster.ApplyBooster();
            }
            else
            {
                // The warning names the current state, or "unknown" when the context has no
                // GameState.
                LogWarn("Unexpected spend booster request in an inappropriate state: "
                        + (stateContext.hasGameState
                            ?
                            stateContext.gameState.current.ToString()
                            : "unknown"),
                    nameof(Execute));
            }
        }
    }
}
