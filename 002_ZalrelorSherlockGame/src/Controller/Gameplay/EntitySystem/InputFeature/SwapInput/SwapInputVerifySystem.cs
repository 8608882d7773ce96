/*
 * Validates each pending SwapInput and turns valid ones into a pair of SwapIntent components on
 * the two game elements. Execute runs every frame over all live SwapInput entities and flags each
 * one destroyed, whatever the outcome. A pair that is not neighbouring, or has a space at either
 * end, is dropped silently. A neighbouring pair must have both ends swappable, both unlocked, and
 * no barrier between them. A passing pair is recorded in history, unless position changes are
 * temporary, and gets swap intents. A failing pair is flagged UnavailableAction.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.History;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.SwapInput
{
    /// <summary>
    /// Реализация <see cref="ISwapInputVerifySystem"/>.
    /// </summary>
    public class SwapInputVerifySystem : ISwapInputVerifySystem
    {
        private GameContext _gameContext;
        private StateContext _stateContext;
        private IGameplayHistoryController _gameplayHistoryController;

        /// <summary>
        /// Destroyed inputs are excluded, so an input flagged in one pass is not processed again.
        /// </summary>
        private Entitas.IGroup<InputEntity> _swapInputs;
        /// <summary>
        /// Reused snapshot list for the group, emptied again at the end of Execute.
        /// </summary>
        private List<InputEntity> _inputCache;
        
        /// <summary>
        /// Конструктор объекта.
        /// </summary>
        /// <param name="gameplayHistoryController">Контролер истории геймплея.</param>
        /// <param name="inputContext">Контекст <see cref="InputEntity"/>.</param>
        /// <param name="gameContext">Контекст <see cref="GameEntity"/>.</param>
        /// <param name="stateContext">Контекст <see cref="StateEntity"/>.</param>
        /// <exception cref="ArgumentNullException">Если входные параметры null.</exception>
        public SwapInputVerifySystem([NotNull] IGameplayHistoryController gameplayHistoryController,
            [NotNull] InputContext inputContext, [NotNull] GameContext gameContext,
            [NotNull] StateContext stateContext)
        {
            if (gameplayHistoryController == null)
                throw new ArgumentNullException(nameof(gameplayHistoryController));

            if (inputContext == null)
                throw new ArgumentNullException(nameof(inputContext));
            
            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));
            
            if (stateContext == null)
                throw new ArgumentNullException(nameof(stateContext));

            _gameplayHistoryController = gameplayHistoryController;
            _gameContext = gameContext;
            _stateContext = stateContext;

            _swapInputs = inputContext.GetGroup(InputMatcher.AllOf(InputMatcher.SwapInput)
                .NoneOf(InputMatcher.Destroyed));
            _inputCache = new List<InputEntity>();
        }

        /// <see cref="IExecuteSystem.Execute"/>
        public void Execute()
        {
            // The loop works on this snapshot, so flagging entities destroyed during iteration
            // does not disturb it.
            var inputs = _swapInputs.GetEntities(_inputCache);
            var gameContext = _gameContext;
            var stateContext = _stateContext;

            for (int i = 0, count = inputs.Count; i < count; i++)
            {
                var entity = inputs[i];

                var inputComponent = entity.swapInput;
                var sourcePos = inputComponent.sourcePosition;
                var targetPos = inputComponent.targetPosition;

                var isNeighbors = sourcePos.IsNeighborTo(targetPos);
                // A space at either end drops the input without the UnavailableAction flag.
                var isSpaceNear = gameContext.IsSpaceInPosition(targetPos)
                                  || gameContext.IsSpaceInPosition(sourcePos);

                if (isNeighbors && !isSpaceNear)
                {
                    var sourceEntity = gameContext.GetMainLayerElementAtPos(sourcePos);
                    var targetEntity = gameContext.GetMainLayerElementAtPos(targetPos);

                    var isInvalidAction = false;

                    // Both elements must be swappable. One unswappable end makes the whole action
                    // unavailable.
                    var canSwap = gameContext.IsSwappableElement(sourceEntity)
                                  && gameContext.IsSwappableElement(targetEntity);

                    if (canSwap)
                    {
                        if (!sourceEntity.IsInputLocked() && !targetEntity.IsInputLocked())
                        {
                            // Проверяем наличие стеклянной преграды
                            if (!CheckBarrierBetween(sourcePos, targetPos))
                            {
                                // While position changes are temporary, the swap still proceeds
                                // but is not written to history.
                                if (!stateContext.isPositionChangesTemporary)
                                {
                                    _gameplayHistoryController.SwapApplied(sourcePos, targetPos);
                                }

                                // Each element stores the other's id. The true flag goes to the
                                // source element and false to the target, so the two intents can
                                // be told apart.
                                sourceEntity.AddSwapIntent(targetEntity.GetId(), true);
                                targetEntity.AddSwapIntent(sourceEntity.GetId(), false);
                            }
                            else
                            {
                                isInvalidAction = true;
                            }
                        }
                        else
                        {
                            isInvalidAction = true;
                        }
                    }
                    else
                    {
                        isInvalidAction = true;
                    }

                    if (isInvalidAction)
                    {
                        // The flag is set on the input entity itself, which is flagged destroyed
                        // on the next line in the same pass.
                        entity.isUnavailableAction = true;
                    }
                }

                entity.isDestroyed = true;
            }

            // Clearing the snapshot stops the cache from holding entity references until the next
            // frame.
            _inputCache.Clear();
        }

        /// <summary>
        /// Проверить наличие стеклянной преграды между позициями.
        /// </summary>
        /// <param name="source">Одна позиция.</param>
        /// <param name="target">Другая позиция.</param>
        /// <returns>true - преграда есть. Иначе - false.</returns>
        private bool CheckBarrierBetween(Position source, Position target)
        {
            // Chooses the cell with the larger coordinate along the axis where the two positions
            // differ. For example, source (2, 5) and target (2, 4) share x, so the check is
            // Vertical at (2, 5). Source (1, 3) and target (2, 3) differ in x, so the check is
            // Horizontal at (2, 3).
            Position position;
            Axis2D axis;

            if (source.x == target.x)
            {
                axis = Axis2D.Vertical;
                position = source.y - target.y > 0
                    ? source 
                    : target;
            }
            else
            {
                axis = Axis2D.Horizontal;
                position = source.x - target.x > 0
                    ? source
                    : target;
            }
            
            // The answer is the same whichever end is passed as source, because the larger cell is
            // always the one checked.
            return _gameContext.HasBarrierAt(position, axis);
        }
    }
}
