/*
 * Describes a locale as a language, a region and a non-null locale string.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Localization
{
    public interface ILocale
    {
        Language language { get; }

        LocaleRegion region { get; }

        [NotNull]
        string locale { get; }
    }
}
