/*
 * A booster-activation intent counts as valid only when the entity has an active booster whose
 * type reports itself active.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.GameState
{
    using Component.GameFeature.State;
    using Model.Booster;

    public static class GameStateIntentExtension
    {
        public static bool IsBoosterActivatingIntentValid([NotNull] this StateEntity entity)
        {
            // hasActiveBooster is tested first, so activeBooster is never read on an entity that
            // lacks it.
            return entity.hasActiveBooster && entity.activeBooster.type.IsActive();
        }
    }
}
