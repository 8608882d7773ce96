namespace Zalrelor.Sherlock.Game.Util
{
    /// <summary>
    /// String helpers for localized texts.
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// The mark in a localized text that stands for the player's mouse name.
        /// </summary>
        public const string MOUSE_NAME_MARK = "{mouse_name}";

        private const char BYTE_ORDER_MARK = '\uFEFF';

        /// <summary>
        /// Drops white space and a byte order mark from both ends; null stays null.
        /// </summary>
        public static string Trim(string value)
        {
            return value?.Trim().Trim(BYTE_ORDER_MARK).Trim();
        }

        /// <summary>
        /// Puts the mouse name in place of every MOUSE_NAME_MARK; a null name leaves an empty
        /// place, and null text stays null.
        /// </summary>
        public static string ReplaceMouseName(this string text, string mouseName)
        {
            return text?.Replace(MOUSE_NAME_MARK, mouseName ?? string.Empty);
        }

        /// <summary>
        /// Rich text "value/total" with the value in the given colour, e.g. "&lt;color=#f93634&gt;2&lt;/color&gt;/5".
        /// </summary>
        public static string ColoredValueOfCount(int value, int total, string color)
        {
            return "<color=" + color + ">" + value + "</color>/" + total;
        }
    }
}
