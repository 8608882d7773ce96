/*
 * Finishes a swap once its intent lock is lifted. The swap intent is removed from each affected
 * element. A successful swap then becomes a match request, while a cancelled one just has its
 * cancel flag reset.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Swap
{
    public class DemandMatchAfterSwapSystem : ReactiveSystemBase<GameEntity>, IDemandMatchAfterSwapSystem
    {
        public DemandMatchAfterSwapSystem([NotNull] GameContext gameContext) : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            // Collects an entity at the moment SwapIntentLocked is removed from it, which is when
            // its locked swap can be resolved.
            return context.CreateCollector(GameMatcher.SwapIntentLocked.Removed());
        }

        protected override bool Filter(GameEntity entity)
        {
            // Rechecks the state at execution time, since after being collected the entity may
            // have lost its intent, been locked again or been destroyed.
            return entity.hasSwapIntent && !entity.isSwapIntentLocked && !entity.isDestroyed;
        }

        protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
        {
            for (int i = entities.Count, j = 0; j < i; j++)
            {
                var element = entities[j];
                // Once SwapIntent is removed, the element no longer matches the SwapIntent groups
                // of SwapSystem and SwapVerifySystem.
                element.RemoveSwapIntent();

                if (element.isSwapSucceed)
                {
                    // Если замена удалась, запрашиваем совпадение
                    element.MatchDemand(false);
                    // The success flag is reset after the match request so the element's next swap
                    // starts with no leftover result. On the other branch only the cancel flag set
                    // by SwapVerifySystem is reset.
                    element.isSwapSucceed = false;
                }
                else
                    element.isSwapCanceled = false;
            }
        }
    }
}
