/*
 * Helpers that test a DateTime for its default value and format it as a sortable 24-hour
 * timestamp.
 */
using System;

namespace Zalrelor.Sherlock.Support.Extension
{
    public static class DateTimeExtension
    {
        public static bool IsDefault(this DateTime value)
        {
            return value == default;
        }

        public static string GetStringRepresentation(this DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
