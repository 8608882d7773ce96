using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    /// <summary>
    /// Texts of numbers and durations shown in the ui.
    /// </summary>
    public static class FormatterUtil
    {
        /// <summary>
        /// A multiplier such as "x2".
        /// </summary>
        public static string Multiplier(int value)
        {
            return "x" + value;
        }

        /// <summary>
        /// A timer text: "mm:ss", or "h:mm:ss" from one hour. With days, a duration of whole days
        /// reads as the localized number of days, e.g. "2 days".
        /// </summary>
        public static string FormatSeconds(int seconds, bool days = false)
        {
            if (seconds < 0)
                seconds = 0;

            if (days && seconds >= TimeUtil.SECONDS_PER_DAY && seconds % TimeUtil.SECONDS_PER_DAY == 0)
            {
                var count = seconds / TimeUtil.SECONDS_PER_DAY;
                return GetDaysText(count).Format(count);
            }

            var hours = seconds / TimeUtil.SECONDS_PER_HOUR;
            var minutes = seconds % TimeUtil.SECONDS_PER_HOUR / TimeUtil.SECONDS_PER_MINUTE;
            var secs = seconds % TimeUtil.SECONDS_PER_MINUTE;

            return hours > 0
                ? $"{hours}:{minutes:00}:{secs:00}"
                : $"{minutes:00}:{secs:00}";
        }

        /// <summary>
        /// The plural form for the count: one as in 1 and 21, few as in 2-4 and 22-24, many else.
        /// </summary>
        private static ILocalizedString GetDaysText(int count)
        {
            var mod10 = count % 10;
            var mod100 = count % 100;

            if (mod10 == 1 && mod100 != 11)
                return Lang.day1;

            if (mod10 >= 2 && mod10 <= 4 && (mod100 < 12 || mod100 > 14))
                return Lang.day2;

            return Lang.day5;
        }
    }
}
