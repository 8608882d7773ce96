/*
 * Copies animation locking onto activation locking for enabled elements through SetLocked, the
 * LockSystem hook over the AnimationLocked group.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Combo
{
    public class ActivationLockSystem : LockSystem<GameEntity>, IActivationLockSystem
    {
        public ActivationLockSystem([NotNull] GameContext context) : base(context)
        {
        }

        protected override IGroup<GameEntity> GetGroup(IContext<GameEntity> context)
        {
            return context.GetGroup(GameMatcher.AnimationLocked);
        }

        protected override void SetLocked(GameEntity element, IComponent component, bool value)
        {
            // Disabled elements keep their current activation lock whatever value arrives.
            if (element.isEnabled)
            {
                element.isActivationLocked = value;
            }
        }
    }
}
