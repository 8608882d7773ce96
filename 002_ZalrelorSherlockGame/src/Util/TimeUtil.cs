/*
 * Holds int time-unit constants whose derived values chain, e.g. SECONDS_PER_DAY = 24 × 3600 =
 * 86400 and SECONDS_PER_WEEK = 7 × 86400 = 604800.
 */
namespace Zalrelor.Sherlock.Game.Util
{
    public static class TimeUtil
    {
        public const int DAYS_PER_WEEK = 7;
        public const int HOURS_PER_DAY = 24;
        public const int MINUTES_PER_HOUR = 60;
        public const int SECONDS_PER_MINUTE = 60;
        public const int MILLISECONDS_PER_SECOND = 1000;
        public const int SECONDS_PER_HOUR = MINUTES_PER_HOUR * SECONDS_PER_MINUTE;
        public const int SECONDS_PER_HALF_HOUR = SECONDS_PER_HOUR / 2;
        public const int SECONDS_PER_DAY = HOURS_PER_DAY * SECONDS_PER_HOUR;
        /// <summary>
        /// In int, 604800 × 1000 ms still fits, but more than about 3.5 weeks in milliseconds
        /// exceeds the int range.
        /// </summary>
        public const int SECONDS_PER_WEEK = DAYS_PER_WEEK * SECONDS_PER_DAY;
    }
}
