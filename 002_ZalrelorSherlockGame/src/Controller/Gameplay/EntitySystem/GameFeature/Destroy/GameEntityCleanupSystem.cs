/*
 * Gives the shared entity cleanup its set of game entities: those marked Destroyed and not
 * DestroyLocked, so a DestroyLocked entity is held back until that flag goes.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common.Destroy;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Destroy
{
    public class GameEntityCleanupSystem : EntityCleanupSystem<GameEntity>
    {
        public GameEntityCleanupSystem([NotNull] GameContext context)
            : base(context)
        {
        }

        protected override IGroup<GameEntity> GetDestroyGroup(IContext<GameEntity> context)
        {
            return context.GetGroup(GameMatcher.AllOf(GameMatcher.Destroyed)
                .NoneOf(GameMatcher.DestroyLocked));
        }
    }
}
