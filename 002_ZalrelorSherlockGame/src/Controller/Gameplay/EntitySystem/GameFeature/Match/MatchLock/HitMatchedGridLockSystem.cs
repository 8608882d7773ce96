/*
 * Marks entities that have a swap intent or a fall animation with the lock flag that makes
 * HitMatchedSystem skip their whole match.
 */
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.MatchLock {
    public class HitMatchedGridLockSystem : LockSystem<GameEntity>, IHitMatchedGridLockSystem
    {
        public HitMatchedGridLockSystem([NotNull] IContext<GameEntity> context) : base(context)
        {
        }

        protected override IGroup<GameEntity> GetGroup(IContext<GameEntity> context) =>
            context.GetGroup(GameMatcher.AnyOf(GameMatcher.SwapIntent, GameMatcher.FallAnimation));

        protected override void SetLocked(GameEntity element, IComponent component, bool value)
        {
            // Disabled entities are left unchanged and keep whatever lock flag they already had.
            if (element.isEnabled)
            {
                element.isHitMatchedGridLocked = value;
            }
        }
    }
}
