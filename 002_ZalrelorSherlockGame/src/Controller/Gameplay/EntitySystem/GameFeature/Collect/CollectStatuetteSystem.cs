/*
 * Completes statuettes when the glass covering them is cleared. When glass elements become
 * collected, Execute finds the statuette part under each one and gathers the head ids in a set, so
 * each statuette is checked once per batch however many of its cells were freed. A statuette is
 * complete when none of its parts still has uncollected, undestroyed glass over it. Its head
 * entity is then marked collected and every other part is destroyed.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Collect
{
    public class CollectStatuetteSystem : ReactiveSystemBase<GameEntity>, ICollectStatuetteSystem
    {
        private GameContext _gameContext;

        public CollectStatuetteSystem(GameContext gameContext) : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _gameContext = gameContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(
                GameMatcher.Glass,
                GameMatcher.Collected,
                GameMatcher.Position)
                .NoneOf(GameMatcher.Destroyed));
        }

        protected override bool Filter(GameEntity entity)
        {
            return IsBlockingElementType(entity) && entity.hasPosition && entity.isCollected && !entity.isDestroyed;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            // The set removes duplicates when several collected glass pieces lie over the same
            // statuette.
            var hHeadIndices = new HashSet<int>();
            for (int i = 0, cnt = entities.Count; i < cnt; i++)
            {
                var entity = entities[i];
                var position = entity.position.value;
                // Only statuette parts that are not destroyed count, so glass over an already
                // completed statuette adds no head.
                var substrateElement = _gameContext.GetSubstrateElementAtPos(position, IsStatuettePart);

                if (substrateElement != null)
                {
                    hHeadIndices.Add(substrateElement.statuette.headEntityId);
                }
            }

            foreach (int head in hHeadIndices)
            {
                var statuetteEntities = _gameContext.GetEntitiesWithStatuette(head);
                var allCollected = true;

                foreach (var statuetteEntity in statuetteEntities)
                {
                    // A part without a position is logged and skipped, so it cannot keep the
                    // statuette from completing.
                    if (!statuetteEntity.hasPosition)
                    {
                        LogError("Statuette part does not have position");
                        continue;
                    }

                    var position = statuetteEntity.position.value;
                    // IsBlock excludes collected glass, so glass collected in this same batch,
                    // though not yet destroyed, no longer counts as covering.
                    var capturedElement = _gameContext.GetSubstrateElementAtPos(position, IsBlock);

                    if (capturedElement != null)
                    {
                        allCollected = false;
                    }
                }

                if (allCollected)
                {
                    var statuetteHeadEntity = _gameContext.GetEntityWithId(head);
                    // Only the head is kept and marked collected, which DestroyCollectedSystem's
                    // trigger then picks up.
                    statuetteHeadEntity.isCollected = true;

                    foreach (var statuetteEntity in statuetteEntities)
                    {
                        if (statuetteEntity == statuetteHeadEntity) continue;
                        statuetteEntity.isDestroyed = true;
                    }
                }
            }
        }

        private bool IsStatuettePart(GameEntity entity)
        {
            return entity.hasStatuette && !entity.isDestroyed;
        }

        private bool IsBlock(GameEntity entity)
        {
            return IsBlockingElementType(entity) && !entity.isCollected && !entity.isDestroyed;
        }

        /// <summary>
        /// Glass is the only element type treated as covering, both in Filter and in IsBlock.
        /// </summary>
        private bool IsBlockingElementType(GameEntity entity)
        {
            return entity.isGlass;
        }
    }
}
