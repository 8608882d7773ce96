/*
 * Wires up localization at startup and hands out load tasks for the main string file and for
 * chapter string files. Setup registers the manager as the static instance that LocalizedString
 * reads, lets the manager set itself up with the resource controller, and picks the current locale
 * from the system language. Every later call reads that locale through GetCurrentLocale and passes
 * it to the task factory. The returned tasks add their strings to the same manager when the caller
 * executes them. Disposal releases the manager and the task factory.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Localization {

    public class LocalizationController : Controller, ILocalizationController
    {
        protected override LogSection defaultLogSection { get { return LogSection.Localization; } }

        public void Setup(IResourceController resourceController,
            ICommonTaskFactory commonTaskFactory,
            ILocalizationTaskFactory taskFactory,
            ILocalizationManager localizationManager,
            IApplicationManager applicationManager)
        {
            // All five dependencies are required, and each is checked before any field is
            // assigned, so a null argument leaves the controller's fields unchanged.
            if (resourceController == null) throw new ArgumentNullException(nameof(resourceController));
            if (localizationManager == null) throw new ArgumentNullException(nameof(localizationManager));
            if (applicationManager == null) throw new ArgumentNullException(nameof(applicationManager));
            if (commonTaskFactory == null) throw new ArgumentNullException(nameof(commonTaskFactory));
            if (taskFactory == null) throw new ArgumentNullException(nameof(taskFactory));

            _resourceController = resourceController;
            _localizationManager = localizationManager;
            _applicationManager = applicationManager;

            _taskFactory = taskFactory;
            _commonTaskFactory = commonTaskFactory;

            // The manager is registered before the locale is chosen, so LocalizedString.ToString
            // can find it from here on. Strings resolved before any load task finishes come back
            // as their keys.
            LocalizationManager.SetLocalizationManager(_localizationManager);

            _localizationManager.Setup(_resourceController, _commonTaskFactory);
            // Needs _applicationManager and _localizationManager assigned above, because it reads
            // the system language and writes currentLocale.
            SetupLocale();

            SetupComplete();
        }

        public ITask<object> CreateStartupLocalizationLoadTask()
        {
            return _taskFactory.CreateStartupLocalizationLoadTask(GetCurrentLocale());
        }

        public ITask<object> CreateChapterLocalizationLoader(ushort season, ushort chapter)
        {
            // season is unsigned, so this check rejects only 0; chapter is passed on without a
            // check.
            if (season <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(season), season, "season must not be equal or less zhen zero.");
            }

            return _taskFactory.CreateLocalizationLoad(season, chapter, GetCurrentLocale());
        }

        public ITask<object> CreateOriginChapterLocalizationLoad(ushort season, ushort chapter)
        {
            return _taskFactory.CreateOriginChapterLocalizationLoad(season, chapter, GetCurrentLocale());
        }

        /// <summary>
        /// Builds the group name the same way LocalizationLoadTask does for
        /// Asset.ChapterLocalization, so this returns true once a chapter load task for the same
        /// season, chapter and current locale has added its strings.
        /// </summary>
        public bool HasChapterLocalization(ushort season, ushort chapter)
        {
            var locale = GetCurrentLocale();
            var groupName = LocalizationUtil.GetLocalizationGroupName(
                Asset.ChapterLocalization(season, chapter, locale));

            return _localizationManager.HasStrings(groupName, locale);
        }

        /// <summary>
        /// Only the manager and the task factory are disposed; the other references are just
        /// dropped. Disposing a LocalizationManager also clears the static instance.
        /// </summary>
        protected override void DoManagedDispose() {
            _localizationManager?.Dispose();
            _localizationManager = null;

            _applicationManager = null;
            _resourceController = null;
            _commonTaskFactory = null;

            _taskFactory?.Dispose();
            _taskFactory = null;
        }

        private void SetupLocale() {
            SystemLanguage systemLanguage = _applicationManager.systemLanguage;
            var language = LanguageUtil.GetLanguage(systemLanguage);

            this.Trace($"App manager: systemLanguage={systemLanguage}->{language}");

            // An unsupported system language falls back to English instead of failing.
            if (language == Language.None) {
                language = Language.En;
                this.Trace($"Language is not supported, using default: {language}");
            }

            var region = language.GetRegion();
            _localizationManager.currentLocale = new Locale(language, region);

            this.Trace($"Set currentLocale: {_localizationManager.currentLocale}");
        }

        /// <summary>
        /// Throws rather than returning null: after disposal the manager is gone, and before
        /// SetupLocale runs the locale is unset.
        /// </summary>
        private ILocale GetCurrentLocale()
        {
            var localizationManager = _localizationManager;
            if (localizationManager == null)
            {
                throw new InvalidOperationException("Localization manager hasn't been initialized yet!");
            }

            var result = localizationManager.currentLocale;
            if (result == null)
            {
                throw new InvalidOperationException("Current locale hasn't been set yet!");
            }

            return result;
        }

        private IResourceController _resourceController;
        private ICommonTaskFactory _commonTaskFactory;
        [DisposeMode(DisposeModeType.Required)]
        private ILocalizationManager _localizationManager;
        private IApplicationManager _applicationManager;
        [DisposeMode(DisposeModeType.Required)]
        private ILocalizationTaskFactory _taskFactory;
    }
}
