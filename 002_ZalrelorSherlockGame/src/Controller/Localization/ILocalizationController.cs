/*
 * Declares the localization controller's contract. Setup supplies the resource, task-factory,
 * localization-manager and application dependencies. The controller then hands out tasks that load
 * startup strings or one chapter's strings, and reports whether a chapter's strings are present.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Localization
{
    public interface ILocalizationController : IController
    {
        void Setup(
            [NotNull] IResourceController resourceController,
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] ILocalizationTaskFactory taskFactory,
            [NotNull] ILocalizationManager localizationManager,
            [NotNull] IApplicationManager applicationManager);

        ITask<object> CreateStartupLocalizationLoadTask();

        [NotNull]
        ITask<object> CreateChapterLocalizationLoader(ushort season, ushort chapter);
        
        ITask<object> CreateOriginChapterLocalizationLoad(ushort season, ushort chapter);

        /// <summary>
        /// Chapters are addressed by a season and chapter pair, each a ushort.
        /// </summary>
        bool HasChapterLocalization(ushort season, ushort chapter);
    }
}
