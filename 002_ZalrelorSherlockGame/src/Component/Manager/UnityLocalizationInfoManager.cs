/*
 * Reports two-letter region and language codes from the current .NET RegionInfo and CultureInfo.
 * The class is marked obsolete in favour of IApplicationManager.systemLanguage.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Информация о региональных настройках системы.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.Obsolete("Возвращает не то что нужно, используем IApplicationManager.systemLanguage")]
    public class UnityLocalizationInfoManager : ILocalizationInfoManager {
        public string twoLetterIsoRegionName => RegionInfo.CurrentRegion.TwoLetterISORegionName;
        public string twoLetterIsoLanguageName => CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
    }
}
