/*
 * Lets collected main-layer elements damage what lies beneath them. For each collected,
 * positioned, non-destroyed main-layer entity, Execute asks the game context for a substrate
 * element at the same position that has a Health component, and calls DirectHit on it.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Collect
{
    public class HitSubstrateSystem : ReactiveSystem<GameEntity>, IHitSubstrateSystem
    {
        private GameContext _gameContext;

        public HitSubstrateSystem([NotNull] GameContext gameContext)
            : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _gameContext = gameContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(
                GameMatcher.Collected,
                GameMatcher.MainLayer,
                GameMatcher.Position)
                .NoneOf(GameMatcher.Destroyed));
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.isCollected && entity.isMainLayer && entity.hasPosition && !entity.isDestroyed;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            for (int i = 0, cnt = entities.Count; i < cnt; i++)
            {
                var position = entities[i].position.value;
                // HasHealth limits the search to substrate elements that have a Health component;
                // a cell without one is skipped.
                var substrateElement = _gameContext.GetSubstrateElementAtPos(position, HasHealth);

                if (substrateElement == null) continue;

                // Each collected entity hits at most the single element returned here, once per
                // batch.
                substrateElement.DirectHit();
            }
        }

        private bool HasHealth(GameEntity entity)
        {
            return entity.hasHealth;
        }
    }
}
