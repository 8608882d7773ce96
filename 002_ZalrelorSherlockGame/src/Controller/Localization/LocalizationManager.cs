/*
 * Keeps every loaded group of localized strings in insertion order and answers key lookups for the
 * current locale's language. Load tasks add groups through AddStrings, which refuses the same
 * object twice and refuses a second group with the same name and full locale string. The
 * RemoveStrings overloads drop groups by name, by language or by reference. The instance is
 * published through the static instance property, which LocalizedString reads on every ToString.
 * The manager also starts loads of per-language sprites through the resource controller and a task
 * holder created in Setup.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Localization
{
    /// <summary>Handles all localized strings</summary>
	public class LocalizationManager : ILocalizationManager, IDisposable
	{
        /// <summary>
        /// Set by LocalizationController.Setup and cleared by Dispose; while it is null,
        /// LocalizedString.ToString throws.
        /// </summary>
        public static ILocalizationManager instance { get { return _instance; } }
        public static void SetLocalizationManager(ILocalizationManager value) { _instance = value; }

        public LocalizationManager() {
            _localizedStringsList = new List<ILocalizedStrings>();
        }

        public ILocale currentLocale
        {
            get { return _currentLocale; }
            set { _currentLocale = value; }
        }

        /// <summary>
        /// Must run before GetSpriteResource, which uses both the resource controller and the task
        /// holder created here.
        /// </summary>
        public void Setup(IResourceController resourceController, ICommonTaskFactory commonTaskFactory)
        {
            if (resourceController == null) throw new ArgumentNullException(nameof(resourceController));
            if (commonTaskFactory == null) throw new ArgumentNullException(nameof(commonTaskFactory));

            _resourceController = resourceController;
            _taskHolder = commonTaskFactory.CreateHolder();
        }

        public void AddStrings(ILocalizedStrings value) {
            if (value == null) throw new ArgumentNullException(nameof(value));

            this.Trace($"AddStrings: {value} (has {_localizedStringsList.Count} groups for now)");

            // Duplicates are judged by the full locale string, not by the language, so one group
            // name can be held once for each region.
            var locale = value.locale.locale;
            var groupName = value.groupName;
            var list = _localizedStringsList;
            var len = list.Count;

            for (var i = 0; i < len; i++) {
                var str = list[i];

                if (str == value) {
                    throw new InvalidOperationException("Attempt to add localized strings " +
						"that has been added already!");
                }

                if (str.groupName == groupName && str.locale.locale == locale) {
                    throw new InvalidOperationException("Attempt to add localized strings " +
                        "with the same group name (" + groupName + ") and locale (" + locale + ")!");
                }
            }

            this.Trace($"`{value.groupName}` strings has been added.");
            _localizedStringsList.Add(value);
        }

        public void RemoveStrings(string groupName) {
            if (groupName == null) throw new ArgumentNullException(nameof(groupName));

            var list = _localizedStringsList;

            // Walks the list backwards so that RemoveAt does not shift entries not yet visited;
            // every group with this name is removed, whatever its locale.
            for (var i = list.Count - 1; i >= 0; i--) {
                if (list[i].groupName == groupName) {
                    list.RemoveAt(i);
                }
            }
        }

        public void RemoveStrings(ILocale locale) {
            if (locale == null) throw new ArgumentNullException(nameof(locale));

            this.Trace($"RemoveStrings for locale: {locale}");

            var language = locale.language;
            var list = _localizedStringsList;

            for (var i = list.Count - 1; i >= 0; i--) {
                // Compares only the language, so groups for every region of that language are
                // removed, not just those for the given locale.
                if (list[i].locale.language == language) {
                    list.RemoveAt(i);
                }
            }
        }

        public void RemoveStrings(ILocalizedStrings strings) 
        {
            this.Trace($"RemoveStrings: {strings}");

            if (strings == null) 
            {
                throw new ArgumentNullException(nameof(strings));
            }

            // Removes the first matching entry; a group that is not in the list is ignored without
            // error.
            _localizedStringsList.Remove(strings);
        }

        public string GetString(string key) {
            if (string.IsNullOrEmpty(key)) throw new ArgumentNullOrEmptyException(nameof(key), key);

            // A missing locale or a missing key is logged, and the key itself is returned, so
            // callers get the raw key text instead of an exception.
            var locale = _currentLocale;
            if (locale == null)
            {
                ULog.Error("Trying get string for '" + key + "' when current locale is not set");
                return key;
            }

            var language = locale.language;

			var list = _localizedStringsList;
			var len = list.Count;

            for (var i = 0; i < len; i++) {
                var strings = list[i];

                // Only the language is compared, so groups of any region qualify. The first group
                // in insertion order that holds the key wins, so a key present in two loaded files
                // resolves to the file whose group was added first.
                if (strings.locale.language == language) {
                    var str = strings.GetString(key);

                    if (str != null) {
                        return str;
                    }
                }
            }

            ULog.Error("String for key '" + key + "' not found, locale: " + locale.locale);
            return key;
        }

        public bool HasStrings(string groupName, ILocale locale)
        {
            if (groupName == null) throw new ArgumentNullException(nameof(groupName));
            if (locale == null) throw new ArgumentNullException(nameof(locale));

            var localeStr = locale.locale;

            var list = _localizedStringsList;
            var len = list.Count;

            for (var i = 0; i < len; i++) {
                var strings = list[i];

                // Unlike GetString, this needs both the exact group name and the full locale
                // string to match.
                if (strings.groupName == groupName && strings.locale.locale == localeStr) {
                    return true;
                }
            }

            return false;
        }

        public IResource<ISprite> GetSpriteResource(string key, string sheetName, string sheetDirPath)
        {
            this.Trace($"GetSpriteResource for <{key}>, sheetDirPath: {sheetDirPath}, sheetName={sheetName}, currentLocale: {_currentLocale}");

            // Reads _currentLocale.language directly, so currentLocale must be set first.
            ISpiteInLocalizedSheetAsset id = Asset.LocalizedSprite(key, sheetName, sheetDirPath, _currentLocale.language);
            IResource<ISprite> res = _resourceController.GetResource<ISprite>(id);

            // The resource is returned at once, even when its data is still null. A load is
            // started through the task holder, and OnLoadComplete only logs failures. Each call
            // made while the data is missing starts another load.
            if (res.data == null)
            {
                ITask<IResource<ISprite>> loadTask = _resourceController.CreateLoadResource<ISprite>(id);
                _taskHolder.Execute(loadTask, this.OnLoadComplete);
            }

            return res;
        }

        /// <summary>
        /// Also clears the shared static instance, so LocalizedString.ToString throws after
        /// disposal until another manager is registered.
        /// </summary>
        public void Dispose() {
            _localizedStringsList.Clear();
            _currentLocale = null;

            _resourceController = null;

            _taskHolder?.Dispose();
            _taskHolder = null;

            _instance = null;
        }

        private void OnLoadComplete(ITaskResult<ITask<IResource<ISprite>>, IResource<ISprite>> result)
        {
            if (result.error != null)
            {
                ULog.Error("LocalizationManager load image error: " + result.error);
            }
        }

        private void Trace(string message)
        {
            LogUtil.Trace(LogSection.Localization, typeof(LocalizationManager) + " - " + message);
        }

        private static ILocalizationManager _instance;

        private readonly List<ILocalizedStrings> _localizedStringsList;
        private ILocale _currentLocale;
        private IResourceController _resourceController;
        private TaskHolder _taskHolder;
    }
}
