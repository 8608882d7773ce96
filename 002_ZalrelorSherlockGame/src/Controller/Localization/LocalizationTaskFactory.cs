/*
 * Builds LocalizationLoadTask instances for the main localization file, for a chapter file and for
 * a chapter's origin comics file. Each public method picks the asset for its season, chapter and
 * locale. CreateLocalizationLoadTask then pairs a new resource load task for that asset with the
 * shared parser and manager. Nothing is cached, so each call yields a new pair of tasks.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Localization
{
    public class LocalizationTaskFactory : Factory, ILocalizationTaskFactory
	{
        public LocalizationTaskFactory(IResourceController resourceController,
            ILocalizationParser localizationParser, 
            ILocalizationManager localizationManager) {
            if (resourceController == null) throw new ArgumentNullException(nameof(resourceController));
            if (localizationParser == null) throw new ArgumentNullException(nameof(localizationParser));
            if (localizationManager == null) throw new ArgumentNullException(nameof(localizationManager));

            _resourceController = resourceController;
            _localizationManager = localizationManager;
            _localizationParser = localizationParser;
        }

        /// <inheritdoc/>
        public ITask<object> CreateStartupLocalizationLoadTask(ILocale locale)
        {
            var asset = Asset.MainLocalization(locale);
            return CreateLocalizationLoadTask(asset);
        }

        /// <inheritdoc/>
        public ITask<object> CreateLocalizationLoad(ushort season, ushort chapter, ILocale locale)
        {
            var asset = Asset.ChapterLocalization(season, chapter, locale);
            return CreateLocalizationLoadTask(asset);
        }

        public ITask<object> CreateOriginChapterLocalizationLoad(ushort season, ushort chapter, ILocale locale)
        {
            var asset = Asset.ChapterOriginComicsLocalization(season, chapter, locale);
            return CreateLocalizationLoadTask(asset);
        }

        private ITask<object> CreateLocalizationLoadTask(ILocalizationFileAsset asset)
        {
            // The resource loader created here is run as a child task when the returned task
            // executes.
            return new LocalizationLoadTask(_localizationManager, _resourceController.CreateLoadResource<string>(asset),
                _localizationParser, asset);
        }

        /// <summary>
        /// Only drops the references; the parser, the resource controller and the manager are not
        /// disposed here.
        /// </summary>
        protected override void DoManagedDispose() {
            _localizationParser = null;
            _resourceController = null;
            _localizationManager = null;
        }


        private ILocalizationParser _localizationParser;
        private IResourceController _resourceController;
        private ILocalizationManager _localizationManager;
    }
}
