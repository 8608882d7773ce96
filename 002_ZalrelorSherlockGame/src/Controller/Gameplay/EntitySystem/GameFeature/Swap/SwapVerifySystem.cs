/*
 * Decides whether a swap just performed is kept or undone. It processes the same group as
 * SwapSystem and, again only from the source side, tests the pair with CheckSucceedSwap. An
 * accepted swap marks the turn complete and flags both elements as succeeded and as combo-swap
 * markers. A rejected swap flags both as cancelled and exchanges their positions back.
 * CheckSucceedSwap first asks whether the swap produced a match or can fire a combo, then narrows
 * that answer by any player action filter in the state context.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Replace;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Swap
{
    /// <summary>
    /// Система, проверяющая возможность замены двух элементов
    /// игрового поля.
    /// </summary>
    public class SwapVerifySystem : GroupExecuteSystemBase<GameEntity>, ISwapVerifySystem
    {
        private GameContext _gameContext;
        /// <summary>
        /// Read only for the optional player action filter that restricts which swaps are allowed.
        /// </summary>
        private StateContext _stateContext;

        public SwapVerifySystem([NotNull] GameContext gameContext, [NotNull] StateContext stateContext)
            : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            if (stateContext == null)
                throw new ArgumentNullException(nameof(stateContext));

            _gameContext = gameContext;
            _stateContext = stateContext;
        }

        protected override IGroup<GameEntity> GetExecuteGroup(IContext<GameEntity> context)
        {
            return context.GetGroup(GameMatcher.AllOf(GameMatcher.SwapIntent, GameMatcher.Position)
                                                      .NoneOf(GameMatcher.SwapIntentLocked, GameMatcher.Destroyed));
        }

        protected override void Execute(GameEntity swapEntity)
        {
            SwapIntentComponent swapIntentComponent = swapEntity.swapIntent;
            // As in SwapSystem, the pair is handled once, from the source.
            if (swapIntentComponent.isSource)
            {
                var source = swapEntity;
                var target = _gameContext.GetEntityWithId(swapIntentComponent.linkedId);
                if (target != null && target.hasPosition)
                {
                    // Выясняем можно ли его поменять.
                    if (CheckSucceedSwap(source, target))
                    {
                        // The turn is marked complete only when the game data entity exists.
                        // Without it the swap is still accepted.
                        if (_gameContext.isGameData)
                            _gameContext.gameDataEntity.isTurnComplete = true;

                        source.isSwapComboMarker = true;
                        target.isSwapComboMarker = true;

                        source.isSwapSucceed = true;
                        target.isSwapSucceed = true;
                        // Returning here leaves the exchanged positions in place.
                        return;
                    }
                    else
                    {
                        // The cancel flags set here are reset later by DemandMatchAfterSwapSystem.
                        source.isSwapCanceled = true;
                        target.isSwapCanceled = true;

                        // Если нет - меняем обратно.
                        var sourcePosition = source.position.value;
                        var targetPosition = target.position.value;

                        // Exchanging the positions again restores what SwapSystem swapped, putting
                        // each element back where it started.
                        source.ReplacePosition(targetPosition);
                        target.ReplacePosition(sourcePosition);
                    }
                }
                else
                    LogWarn($"Swap target not found or has no position: {swapIntentComponent.linkedId}");
            }
        }

        /// <summary>
        /// Возвращает, можно ли осуществить замену двух элементов.
        /// </summary>
        /// <param name="firstElement">Первый элемент замены.</param>
        /// <param name="secondElement">Второй элемент замены.</param>
        private bool CheckSucceedSwap(GameEntity firstElement, GameEntity secondElement)
        {
            // The swap passes if any of these holds: either element has Matched; either element
            // can fire a combo by swapping; one element is a color combo swapped with a colored
            // element; or both are same-swap activatable and IsSameElementTo reports them equal.
            // For example, an ordinary element swapped with a color combo passes when it has a
            // Color, even without a match.
            bool result = firstElement.hasMatched ||
                          secondElement.hasMatched ||
                          firstElement.isComboSwapActivatable ||
                          secondElement.isComboSwapActivatable ||
                          (firstElement.isComboSwapWithColorActivatable && secondElement.hasColor) ||
                          (secondElement.isComboSwapWithColorActivatable && firstElement.hasColor) ||
                          (firstElement.isSameSwapActivatable && secondElement.isSameSwapActivatable
                            && firstElement.IsSameElementTo(secondElement));

            // The filter can only turn an accepted swap into a rejected one. It is not consulted
            // for swaps already rejected, and filter values not listed below leave the result
            // unchanged.
            if (result && _stateContext.hasPlayerActionFilter)
            {
                var filter = _stateContext.playerActionFilter;
                switch (filter.filter)
                {
                    // Разрешаем свапать не комбо.
                    case PlayerActionFilter.ElementSwap:
                        result &= ((!firstElement.IsComboElement()) && (!secondElement.IsComboElement()));
                        break;

                    // Разрешаем свапать только комбо.
                    case PlayerActionFilter.SuperComboActivate:
                        // Example: under this filter, a combo swapped with an ordinary element
                        // that has Matched is rejected, because the second element is not a combo.
                        result &= (firstElement.IsComboElement() && secondElement.IsComboElement());
                        break;

                    // Разрешаем свапать комбо с любым.
                    case PlayerActionFilter.ComboSwapActivate:
                        result &= (firstElement.IsComboElement() || secondElement.IsComboElement());
                        break;
                }
            }

            return result;
        }
    }
}
