/*
 * Marks an element as collected once it sits on an exit position. The execute group holds
 * positioned ReachBottomCollect entities that are neither in a fall animation nor animation
 * locked, and Execute checks each one's position with the game context's IsExitPosition.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Collect
{
    public class CollectReachedBottomSystem : GroupExecuteSystemBase<GameEntity>, ICollectReachedBottomSystem
    {
        private GameContext _gameContext;

        public CollectReachedBottomSystem([NotNull] GameContext gameContext)
            : base(gameContext)
        {
            _gameContext = gameContext;
        }

        protected override IGroup<GameEntity> GetExecuteGroup(IContext<GameEntity> context)
        {
            // Falling or locked entities are left out, so the exit check runs only on elements
            // that are not mid-animation.
            return context.GetGroup(GameMatcher.AllOf(
                GameMatcher.Position,
                GameMatcher.ReachBottomCollect)
                .NoneOf(GameMatcher.FallAnimation, GameMatcher.AnimationLocked));
        }

        protected override void Execute(GameEntity entity)
        {
            if (_gameContext.IsExitPosition(entity.position.value))
            {
                entity.isCollected = true;
            }
        }
    }
}
