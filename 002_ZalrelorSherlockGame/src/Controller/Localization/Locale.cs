/*
 * An immutable language and region pair that rejects undefined or zero enum values at
 * construction; its locale string is derived from both values on every read.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Util;

namespace Zalrelor.Sherlock.Game.Controller.Localization {
    /// <summary>Represent single locale (language + region)</summary>
    public class Locale : ILocale {
        /// <inheritdoc/>
        public Language language {
            get { return _language; }
        }

        /// <inheritdoc/>
        public LocaleRegion region { 
            get 
            {
                return _region;
            }
        }

        /// <inheritdoc/>
        public string locale {
            // Recomputed on each access through the language's GetLocale extension; nothing is
            // cached.
            get
            {
                return _language.GetLocale(_region);
            }
        }

        /// <summary>
        /// Takes the region from language.GetRegion(), which must give a defined, nonzero region or
        /// the chained constructor throws.
        /// </summary>
        public Locale(Language language)
            :this(language, language.GetRegion())
        {}

        public Locale(Language language, LocaleRegion region) {
            // The zero value is rejected as well as undefined values, so (Language)0, or any
            // integer cast that names no member, throws InvalidEnumArgumentException.
            if (!Enum.IsDefined(typeof(Language), language) || language == 0) {
                throw new InvalidEnumArgumentException(nameof(language), (int)language, typeof(Language));
            }

            if (!Enum.IsDefined(typeof(LocaleRegion), region) || region == 0) {
                throw new InvalidEnumArgumentException(nameof(region), (int)region, typeof(LocaleRegion));
            }

            _language = language;
            _region = region;
        }

        public override string ToString () {
			return "Locale{language=" + language + ", region=" + region + ", locale=" + locale + "}";
		}

        private readonly Language _language;
        private readonly LocaleRegion _region;
    }
}
