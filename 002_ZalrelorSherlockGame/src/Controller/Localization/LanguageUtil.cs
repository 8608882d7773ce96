using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Localization
{
    /// <summary>
    /// Maps the device language to a game language.
    /// </summary>
    public static class LanguageUtil
    {
        /// <summary>
        /// Languages the game has no texts for give None, so the caller picks its default.
        /// </summary>
        public static Language GetLanguage(SystemLanguage systemLanguage)
        {
            switch (systemLanguage)
            {
                case SystemLanguage.Russian:
                    return Language.Ru;
                case SystemLanguage.English:
                    return Language.En;
                default:
                    return Language.None;
            }
        }
    }
}
