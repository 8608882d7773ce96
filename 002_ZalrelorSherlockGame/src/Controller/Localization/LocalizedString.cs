/*
 * Wraps a key and resolves it lazily. Each ToString asks the static LocalizationManager instance,
 * so the text follows the locale and the groups loaded at that moment. When no string is found,
 * the key itself comes back.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Localization {
    /// <summary>Single localized string (string-resource)</summary>
	public class LocalizedString : ILocalizedString {
        public LocalizedString([NotNull] string key) {
            if (string.IsNullOrEmpty(key)) {
                throw new Zalrelor.UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException(nameof(key), key);
            }

            _key = key;
        }

        public override string ToString() {
            var lm = LocalizationManager.instance;
            if (lm == null) {
                throw new InvalidOperationException("LocalizationManager hasn't been initialized yet!");
            }

            return lm.GetString(_key);
        }
        
		[NotNull] private readonly string _key;
    }
}
