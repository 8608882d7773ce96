/*
 * Turns a booster touch on the field into a booster request. In the booster-activating state it
 * finds the main-layer element under the first collected touch. A valid target gets the hammer or
 * explosive apply flag that matches the active booster; the use is then recorded in gameplay
 * history, IApplyBooster is told it was activated, and the selection is reset. An invalid target
 * instead creates an input entity with InvalidBoosterTargetTouch, which CancelBoosterApplySystem
 * collects to cancel the booster. In both cases the touch loses its BoosterTouch component and is
 * flagged destroyed.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster;
using Zalrelor.Sherlock.Game.Controller.Gameplay.History;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Booster
{
    /// <summary>
    /// Система валидации бустера.
    /// </summary>
    public class BoosterValidationSystem : ReactiveSystemBase<InputEntity>, IBoosterValidationSystem
    {
#region BasicComponents
        private InputContext _inputContext;

        private StateContext _stateContext;

        private GameContext _gameContext;
        private IApplyBooster _applyBooster;
#endregion

#region Additional
        private IGameplayHistoryController _gameplayHistoryController;
#endregion

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public BoosterValidationSystem([JetBrains.Annotations.NotNull] IGameplayHistoryController gameplayHistoryController,
            [JetBrains.Annotations.NotNull] InputContext inputContext,
            [JetBrains.Annotations.NotNull] StateContext stateContext,
            [JetBrains.Annotations.NotNull] GameContext gameContext,
            [JetBrains.Annotations.NotNull] IApplyBooster applyBooster) : base(
            inputContext ?? throw new ArgumentNullException(nameof(inputContext)))
        {
            _gameplayHistoryController = gameplayHistoryController ??
                                         throw new ArgumentNullException(nameof(gameplayHistoryController));

            _inputContext = inputContext;
            _stateContext = stateContext ?? throw new ArgumentNullException(nameof(stateContext));
            _gameContext = gameContext ?? throw new ArgumentNullException(nameof(gameContext));
            _applyBooster = applyBooster ?? throw new ArgumentNullException(nameof(applyBooster));
        }

        /// <inheritdoc />
        protected override Entitas.ICollector<InputEntity> GetTrigger(Entitas.IContext<InputEntity> context)
        {
            return context.CreateCollector(
                InputMatcher
                    .AllOf(InputMatcher.BoosterTouch)
                    .NoneOf(InputMatcher.Destroyed));
        }

        /// <inheritdoc />
        protected override bool Filter(InputEntity entity)
        {
            return entity.hasBoosterTouch && !entity.isDestroyed;
        }

        /// <inheritdoc />
        protected override void Execute(List<InputEntity> entities)
        {
            GameContext gameContext = _gameContext;
            // Touches that arrive outside the booster-activating state are left as they are; they
            // keep BoosterTouch and are not destroyed.
            if (!_stateContext.IsBoosterActivatingState())
            {
                return;
            }

            // Only the first touch in the batch is handled. Any other touches collected in the
            // same batch are neither applied nor destroyed.
            InputEntity inputEntity = entities[0];

            Position position = inputEntity.boosterTouch.position;

            GameEntity gameEntity = gameContext.GetMainLayerElementAtPos(position);
            // The target check decides between applying the booster and reporting an invalid
            // touch.
            if (gameEntity.IsActiveBoosterValidTarget())
            {
                StateEntity gameStateEntity = _stateContext.gameStateEntity;
                // The booster type comes from the game state entity. If it has no ActiveBooster,
                // an error is logged, but the touch is still consumed below.
                if (gameStateEntity.hasActiveBooster)
                {
                    BoosterType boosterType = gameStateEntity.activeBooster.type;
                    switch (boosterType)
                    {
                        case BoosterType.Hammer:
                        {
                            // Setting this flag triggers ApplyBoosterHammerSystem for this
                            // element.
                            gameEntity.isApplyBoosterHammer = true;
                            break;
                        }
                        case BoosterType.Explosive:
                        {
                            gameEntity.isApplyBoosterExplosive = true;
                            break;
                        }
                        // An unknown type is logged. The history entry, the Activated call and the
                        // selection reset below still run for it.
                        default:
                        {
                            LogError($"Unexpected active booster type: {boosterType} to apply.", nameof(Execute));
                            break;
                        }
                    }

                    // The history records the booster type together with the touch position, not
                    // the target entity.
                    _gameplayHistoryController.BoosterApplied(boosterType, position);

                    _applyBooster.Activated();
                    gameContext.ResetSelectedItem();
                }
                else
                {
                    LogError("No ActiveBoosterComponent found on game state entity.", nameof(Execute));
                }
            }
            else
            {
                // A separate input entity reports the invalid touch, so cancelling is left to
                // CancelBoosterApplySystem.
                _inputContext.CreateEntity().isInvalidBoosterTargetTouch = true;
            }

            // The component is removed before the entity is flagged destroyed, so this touch no
            // longer matches the trigger.
            inputEntity.RemoveBoosterTouch();
            inputEntity.isDestroyed = true;
        }
    }
}
