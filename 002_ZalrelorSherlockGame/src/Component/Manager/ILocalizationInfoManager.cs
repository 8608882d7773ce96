using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>
    /// Менеджер данных о локализации.
    /// </summary>
    [System.Obsolete("Возвращает не то что нужно, используем IApplicationManager.systemLanguage")]
    public interface ILocalizationInfoManager
    {
        /// <summary>
        /// Двузначный (ISO 3166-1) код страны.
        /// </summary>
        [NotNull]
        string twoLetterIsoRegionName { get; }

        /// <summary>Двузначный (ISO 639-1) код языка.</summary>
        [NotNull]
        string twoLetterIsoLanguageName { get; }
    }
}
