/*
 * Maps each HitRadius case to a fixed int: Bomb gives 2, and both Dynamite and Explosive give 3.
 * Any other value logs a warning through LogUtil.Warn and returns 0, so callers get a zero radius
 * instead of an exception.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Hit
{
    public static class HitRadiusExtension
    {
        private const int BOMB_RADIUS = 2;
        private const int DYNAMITE_RADIUS = 3;
        private const int EXPLOSIVE_RADIUS = 3;

        public static int ToValue(this HitRadius radius)
        {
            // Stays 0 for any case the switch does not match.
            var value = 0;

            switch (radius)
            {
                case HitRadius.Bomb:
                    value = BOMB_RADIUS;
                    break;
                case HitRadius.Dynamite:
                    value = DYNAMITE_RADIUS;
                    break;
                case HitRadius.Explosive:
                    value = EXPLOSIVE_RADIUS;
                    break;
                default:
                    // After the warning, control falls through to return the initial 0.
                    LogUtil.Warn("An unexpected hit radius: " + radius, nameof(HitRadiusExtension), nameof(ToValue));
                    break;
            }

            return value;
        }
    }
}
