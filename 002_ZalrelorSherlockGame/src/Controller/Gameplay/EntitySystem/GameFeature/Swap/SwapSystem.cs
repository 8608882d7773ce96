/*
 * Performs the tentative exchange of two field elements. For each positioned, unlocked,
 * non-destroyed entity holding a swap intent, only the source side acts. It finds the linked
 * target by id, exchanges the two positions and requests a match check on both. SwapVerifySystem,
 * added after this system in the feature, later keeps or reverts the exchange.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Swap;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Swap
{
    /// <summary>
    /// Базовая система замены двух элементов игрового поля.
    /// </summary>
    public class SwapSystem : GroupExecuteSystemBase<GameEntity>, ISwapSystem
    {
        private GameContext _gameContext;

        public SwapSystem([NotNull] GameContext gameContext) : base(gameContext)
        {
            _gameContext = gameContext;
        }

        protected override IGroup<GameEntity> GetExecuteGroup(IContext<GameEntity> context)
        {
            return context.GetGroup(GameMatcher.AllOf(GameMatcher.SwapIntent, GameMatcher.Position)
                                                      .NoneOf(GameMatcher.SwapIntentLocked, GameMatcher.Destroyed));
        }

        protected override void Execute(GameEntity swapEntity)
        {
            SwapIntentComponent swapIntentComponent = swapEntity.swapIntent;
            // Only the source of the pair performs the exchange, so the target's own pass does not
            // swap the positions back.
            if (swapIntentComponent.isSource)
            {
                var source = swapEntity;
                var target = _gameContext.GetEntityWithId(swapIntentComponent.linkedId);
                // A missing target, or one without a position, only produces a warning and the
                // source keeps its position.
                if (target != null && target.hasPosition)
                {
                    // Меняем местами позиции.
                    var sourcePosition = swapEntity.position.value;
                    // Both values are read before either ReplacePosition call, so the second call
                    // does not see an already replaced position. For example, a source at A and a
                    // target at B end up with the source at B and the target at A.
                    var targetPosition = target.position.value;

                    source.ReplacePosition(targetPosition);
                    target.ReplacePosition(sourcePosition);

                    source.MatchDemand(true);
                    target.MatchDemand(true);
                }
                else
                    LogWarn($"Swap target element not found or have no position: {swapIntentComponent.linkedId}");
            }
        }
    }
}
