/*
 * Builds locale strings for the Language enum. The result is the lowercased language name, a
 * hyphen, then the region's code, and Language.None gives an empty string. The one-argument
 * GetLocale takes its region from GetRegion, which reinterprets the language's numeric value as a
 * LocaleRegion.
 */
using System;
using System.ComponentModel;

namespace Zalrelor.Sherlock.Game.Controller.Localization
{
    public static class LanguageExtension
    {
        public static string GetLocale(this Language language)
        {
            if (language == Language.None) return string.Empty;
            // The region comes from the language's number. So this throws
            // InvalidEnumArgumentException when no LocaleRegion has that number or when the number
            // maps to Undefined.
            return GetLocale(language, language.GetRegion());
        }

        public static string GetLocale(this Language language, LocaleRegion region)
        {
            // The region is validated before the language check, so an undefined region
            // throws even when the language is None.
            if (!Enum.IsDefined(typeof(LocaleRegion), region) || region == LocaleRegion.Undefined) throw new InvalidEnumArgumentException("region", (int)region, typeof(LocaleRegion));
            if (!Enum.IsDefined(typeof(Language), language)) throw new InvalidEnumArgumentException("language", (int)language, typeof(Language));
            if (language == Language.None)
            {
                return string.Empty;
            }

            return language.GetCode() + "-" + region.GetCode();
        }

        public static string GetCode(this Language language)
        {
            if (language == Language.None) return string.Empty;
            return language.ToString().ToLower();
        }

        public static LocaleRegion GetRegion(this Language language)
        {
            return (LocaleRegion)language;
        }
    }
}
