/*
 * Cancels the booster when the game state leaves BoosterActivating for any state other than
 * Playing, and also on TearDown whatever the state. Every change of GameState is collected and
 * Filter accepts all of them. Execute ignores the entities and reads only the previous and current
 * values of the game state.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Booster
{
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

    /// <summary>
    /// Система отмены бустера из-за смены состояния игры.
    /// </summary>
    public class CancelBoosterByStateSystem : ReactiveSystemBase<StateEntity>, ICancelBoosterByStateSystem
    {
#region BasicComponents
        private StateContext _stateContext;
        private IApplyBooster _applyBooster;

#endregion

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public CancelBoosterByStateSystem([JetBrains.Annotations.NotNull] IApplyBooster applyBooster,
            [JetBrains.Annotations.NotNull] StateContext stateContext) : base(
            stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
        {
            _applyBooster = applyBooster ?? throw new ArgumentNullException(nameof(applyBooster));
            _stateContext = stateContext;
        }

        /// <inheritdoc />
        public void TearDown()
        {
            // Forces a cancel on teardown without looking at the game state.
            CancelBooster(true);
        }

        /// <inheritdoc />
        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context)
        {
            return context.CreateCollector(StateMatcher.GameState);
        }

        /// <inheritdoc />
        protected override bool Filter(StateEntity entity)
        {
            // Each GameState change is accepted, because Execute reads the state from the context
            // and not from the entities.
            return true;
        }

        /// <inheritdoc />
        protected override void Execute(List<StateEntity> entities)
        {
            CancelBooster();
        }

        /// <summary>
        /// Worked examples: previous BoosterActivating and current Playing means no cancel.
        /// Previous BoosterActivating and current OutOfMoves means cancel. With force set, the
        /// state is not checked at all.
        /// </summary>
        private void CancelBooster(bool force = false)
        {
            StateContext stateContext = _stateContext;
            if (force
                || (stateContext.hasGameState
                    && stateContext.gameState.previous == GameState.BoosterActivating
                    && stateContext.gameState.current != GameState.Playing))
            {
                _applyBooster.CancelBooster();
            }
        }
    }
}
