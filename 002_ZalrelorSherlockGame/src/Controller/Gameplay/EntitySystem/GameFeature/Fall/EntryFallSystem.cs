/*
 * Drops entities waiting on an entry line into the field and clears their Fallen mark afterwards.
 * Execute gives each collected, non-destroyed entity the entry cell that the game context reports
 * for its column. It then removes the EntryLine and marks the entity Fallen, which FallSystem
 * reads when it builds falling paths. Cleanup resets the mark on every Fallen entity, so the mark
 * lasts for one pass only.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Fall
{
    public class EntryFallSystem : ReactiveSystem<GameEntity>, IEntryFallSystem
    {
        private readonly GameContext _gameContext;
        private IGroup<GameEntity> _fallenGroup;
        private List<GameEntity> _buffer;

        public EntryFallSystem([NotNull] GameContext gameContext)
            : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _gameContext = gameContext;
            _buffer = new List<GameEntity>();
            _fallenGroup = gameContext.GetGroup(GameMatcher.Fallen);
        }

        public void Cleanup()
        {
            var elements = _fallenGroup.GetEntities(_buffer);

            for (int i = 0, length = elements.Count; i < length; i++)
            {
                elements[i].isFallen = false;
            }
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(GameMatcher.EntryLine)
                .NoneOf(GameMatcher.Destroyed));
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasEntryLine && !entity.isDestroyed;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            for (int i = 0, length = entities.Count; i < length; i++)
            {
                var element = entities[i];
                var x = element.entryLine.x;
                var pos = new Position(x, _gameContext.GetEntryPositionY(x));
                // A y of -1 means the column has no entry cell. In that case, or when the cell is
                // taken, the entity keeps its EntryLine and is not placed in this run.
                if (pos.y != -1 && _gameContext.IsPositionAvailable(pos))
                {
                    element.AddPosition(pos);
                    element.RemoveEntryLine();
                    element.isFallen = true;
                }
            }
        }
    }
}
