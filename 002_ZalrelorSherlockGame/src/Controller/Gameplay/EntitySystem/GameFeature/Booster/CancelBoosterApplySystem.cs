/*
 * Cancels a pending booster when the player touches outside the field or touches an invalid
 * target. It acts only in the booster-activating state, and only while an active booster exists
 * and has not been used. In that case it destroys the collected touch entities, creates a state
 * entity with a playing-state intent, and calls CancelBooster. Otherwise the touches are left
 * alive.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Booster
{
    /// <summary>
    /// Система отмены применения бустера к цели, которая не подходит для бустера.
    /// </summary>
    public class CancelBoosterApplySystem : ReactiveSystem<InputEntity>, ICancelBoosterApplySystem
    {
#region BasicComponents
        private StateContext _stateContext;
        private IApplyBooster _applyBooster;
#endregion

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public CancelBoosterApplySystem([JetBrains.Annotations.NotNull] IApplyBooster applyBooster,
            [JetBrains.Annotations.NotNull] InputContext inputContext, [JetBrains.Annotations.NotNull] StateContext stateContext) : base(
            inputContext ?? throw new ArgumentNullException(nameof(inputContext)))
        {
            _applyBooster = applyBooster ?? throw new ArgumentNullException(nameof(applyBooster));
            _stateContext = stateContext ?? throw new ArgumentNullException(nameof(stateContext));
        }

        /// <inheritdoc />
        protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
        {
            return context.CreateCollector(
                InputMatcher.AnyOf(
                    InputMatcher.OutsideTouch,
                    InputMatcher.InvalidBoosterTargetTouch));
        }

        /// <inheritdoc />
        protected override bool Filter(InputEntity entity)
        {
            return (entity.isOutsideTouch ||
                    entity.isInvalidBoosterTargetTouch) &&
                   !entity.isDestroyed;
        }

        /// <inheritdoc />
        protected override void Execute(List<InputEntity> entities)
        {
            StateContext stateContext = _stateContext;
            StateEntity gameStateEntity = _stateContext.gameStateEntity;
            // Null when the game state entity has no ActiveBooster, which makes the check below
            // fail.
            var activeBooster = gameStateEntity.hasActiveBooster ? gameStateEntity.activeBooster : null;
            // Once the booster is marked used, touches outside the field or on invalid targets no
            // longer cancel it.
            if (stateContext.IsBoosterActivatingState() && activeBooster != null && !activeBooster.isUsed)
            {
                for (int i = 0, c = entities.Count; i < c; i++)
                {
                    // Touches are destroyed right away instead of being flagged with isDestroyed.
                    entities[i].Destroy();
                }

                // The request to go back to play is carried by a new state entity, not by the
                // touch.
                stateContext.CreateEntity().isPlayingGameStateIntent = true;

                _applyBooster.CancelBooster();
            }
        }
    }
}
