/*
 * Formats the localized text as a composite format string, so {0}, {1} and other placeholders are
 * filled from args in order.
 */
using Zalrelor.Sherlock.Game.Controller.Localization;

namespace Zalrelor.Sherlock.Support.Extension
{
    public static class LocalizedStringExtension
    {
        /// <summary>
        /// Вставить в локализованную строку аргументы
        /// </summary>
        public static string Format(this ILocalizedString localizedString, params object[] args)
        {
            return string.Format(localizedString.ToString(), args);
        }
    }
}
