using System.Collections.Generic;
using Entitas;
using Xunit;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;

namespace Sherlock.Tests.Entitas
{
    /// <summary>The ECS rules that the match-3 systems rest on, through the game's own contexts.</summary>
    public class EntitasTests
    {
        private sealed class PositionReactiveSystem : ReactiveSystem<GameEntity>
        {
            public readonly List<Position> executed = new List<Position>();

            public PositionReactiveSystem(GameContext context) : base(context) { }

            protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
                context.CreateCollector(GameMatcher.Position);

            protected override bool Filter(GameEntity entity) => !entity.isDestroyed;

            protected override void Execute(List<GameEntity> entities)
            {
                foreach (var entity in entities) executed.Add(entity.position.value);
            }
        }

        [Fact]
        public void GroupFollowsAddReplaceAndRemove()
        {
            var game = new Contexts().game;
            var group = game.GetGroup(GameMatcher.AllOf(GameMatcher.Position).NoneOf(GameMatcher.Destroyed));
            Assert.Same(group, game.GetGroup(GameMatcher.AllOf(GameMatcher.Position).NoneOf(GameMatcher.Destroyed)));

            var entity = game.CreateEntity();
            entity.AddPosition(new Position(1, 2));
            Assert.True(group.ContainsEntity(entity));

            entity.ReplacePosition(new Position(3, 4));
            Assert.Single(group.GetEntities());
            Assert.Empty(game.GetEntitiesWithPosition(new Position(1, 2)));
            Assert.Contains(entity, game.GetEntitiesWithPosition(new Position(3, 4)));

            entity.isDestroyed = true;
            Assert.False(group.ContainsEntity(entity));
            entity.isDestroyed = false;
            entity.RemovePosition();
            Assert.Equal(0, group.count);
            Assert.Empty(game.GetEntitiesWithPosition(new Position(3, 4)));
        }

        [Fact]
        public void ReactiveSystemExecutesOnceWithCollectedAndFilteredEntities()
        {
            var game = new Contexts().game;
            var system = new PositionReactiveSystem(game);
            var moved = game.CreateEntity();
            moved.AddPosition(new Position(0, 0));
            moved.ReplacePosition(new Position(0, 1));
            var destroyed = game.CreateEntity();
            destroyed.AddPosition(new Position(5, 5));
            destroyed.isDestroyed = true;

            system.Execute();
            system.Execute();

            Assert.Equal(new[] { new Position(0, 1) }, system.executed);
        }

        [Fact]
        public void PrimaryIndexFindsByIdAndForgetsDestroyedEntities()
        {
            var game = new Contexts().game;
            var entity = game.CreateEntity();
            entity.AddId(7);
            Assert.Same(entity, game.GetEntityWithId(7));
            Assert.Throws<EntitasException>(() => game.CreateEntity().AddId(7));

            entity.Destroy();
            Assert.Null(game.GetEntityWithId(7));
        }
    }
}
