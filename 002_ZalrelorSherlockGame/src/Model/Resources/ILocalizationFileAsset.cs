/*
 * Localization file asset, typed by file kind and tied to a locale.
 */
using Zalrelor.Sherlock.Game.Controller.Localization;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public interface ILocalizationFileAsset : IAsset
    {
        LocalizationFileType fileType { get; }
        ILocale locale { get; }
    }
}
