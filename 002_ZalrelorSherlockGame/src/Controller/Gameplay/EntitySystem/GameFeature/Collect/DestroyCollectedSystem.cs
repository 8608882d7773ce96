/*
 * Marks each collected, not yet destroyed entity as destroyed, turning the collected marker set by
 * the collect systems into removal. The collector picks entities up when they gain Collected, and
 * Filter repeats the check so an entity destroyed since then is skipped.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Collect
{
    public class DestroyCollectedSystem : ReactiveSystem<GameEntity>, IDestroyCollectedSystem
    {
        public DestroyCollectedSystem(IContext<GameEntity> gameContext)
            : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(
                GameMatcher.Collected)
                .NoneOf(GameMatcher.Destroyed));
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.isCollected && !entity.isDestroyed;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            for (int i = 0, cnt = entities.Count; i < cnt; i++)
            {
                entities[i].isDestroyed = true;
            }
        }
    }
}
