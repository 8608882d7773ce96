/*
 * A group name is the asset's full name plus an underscore and the locale's language code; the
 * region is not part of this suffix.
 */
using Zalrelor.Sherlock.Game.Model.Resources;

namespace Zalrelor.Sherlock.Game.Controller.Localization {
    public static class LocalizationUtil
    {
        public static string GetLocalizationGroupName(ILocalizationFileAsset asset)
        {
            return asset.GetFullName() + "_" + asset.locale.language.GetCode();
        }
    }
}
