/*
 * One named group of key/value strings for a single locale, filled by the parser through AddString
 * and queried by LocalizationManager. GetString returns null for an unknown key, which lets the
 * manager move on to the next group.
 */
using System;
using System.Collections.Generic;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Localization {
    /// <summary>Collection of localized strings (string-resources) for single locale</summary>
    public class LocalizedStrings : ILocalizedStrings {
        /// <summary>
        /// groupName defaults to an empty string and null is rejected, so every LocalizedStrings
        /// has a non-null group name.
        /// </summary>
        public LocalizedStrings([NotNull] ILocale locale, [NotNull] string groupName = "") {
            if (locale == null) {
                throw new ArgumentNullException(nameof(locale));
            }

            if (groupName == null) {
                throw new ArgumentNullException(nameof(groupName));
            }

            _locale = locale;
            _groupName = groupName;

            _strings = new Dictionary<string, string>();
        }

        /// <inheritdoc/>
        public ILocale locale {
            get {return _locale;}
        }

        /// <inheritdoc/>
        public string groupName {
            get {return _groupName;}
        }

        /// <inheritdoc/>
        public bool isEmpty {
            // LocalizationLoadTask treats an empty group as a parse failure.
            get {
                return _strings.Count == 0;
            }
        }

        /// <inheritdoc/>
        public void AddString(string key, string value) {
            if (string.IsNullOrEmpty(key)) {
                throw new ArgumentNullOrEmptyException(nameof(key), key);
            }

            if (value == null) {
                throw new ArgumentNullException(nameof(value));
            }

            // Overwrites an existing key, so the last value given for a repeated key wins.
            _strings[key] = value;
        }

        /// <inheritdoc/>
        public string GetString(string key) {
            if (string.IsNullOrEmpty(key)) {
                throw new ArgumentNullOrEmptyException(nameof(key), key);
            }

            // null marks a missing key; an empty string is a valid stored value and is returned as
            // it is.
            return !_strings.ContainsKey(key) ? null : _strings[key];
        }

        public override string ToString() {
            return "LocalizedStrings{locale=" + locale + ", groupName=" + groupName + 
				", isEmpty=" + isEmpty + "}";
        }

		private readonly ILocale _locale;
		private readonly string _groupName;

        private readonly Dictionary<string, string> _strings;
    }
}
