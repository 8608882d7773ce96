/*
 * Lock checks for game entities. Both treat a null entity as locked, so callers can skip missing
 * entities without a separate null check. Input counts as locked while any one of six busy states
 * is present.
 */
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension
{
    public static class GameEntityLockExtension
    {
        public static bool IsInputLocked(this GameEntity entity)
        {
            if (entity == null) return true;

            return entity.isAnimationLocked
                   || entity.isMatchDemand
                   || entity.hasSwapIntent
                   || entity.isComboActivate
                   || entity.hasTarget
                   || entity.isFallAnimation;
        }

        public static bool IsPositionRenderLocked(this GameEntity entity)
        {
            if (entity == null) return true;

            return entity.isRenderPositionLocked;
        }
    }
}
