/*
 * Hands out the chapter-level tasks. Most are resolved from dependency injection and then
 * configured through their Setup method, so callers get a task that is ready to run.
 * EndChapterTask is constructed directly with a resolved chapter controller and the given chapter.
 * Setup has to happen before execution, since a task such as LoadChapterOriginTask fails if it
 * runs without it.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Chapter
{
    /// <summary>
    /// Фабрика заданий работы с главами.
    /// </summary>
    public class ChapterTaskFactory : FactoryByDependencyInjection, IChapterTaskFactory
    {
        public ChapterTaskFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
        {
        }

        [NotNull]
        public ITask<IChapter> CreateNextChapter()
        {
            // NextChapterTask is returned straight from the container with no setup step.
            return this.Resolve<NextChapterTask>();
        }

        [NotNull]
        public ITask<IChapter> CreateStartChapter(ushort season, ushort num, [CanBeNull] ISavedGameData saveGameData = null)
        {
            // Only ushort 0 is rejected; the other creators pass SeasonChapter values on without
            // checks.
            if (season == 0)
            {
                throw new ArgumentOutOfRangeException(nameof(season), season, "Should be greater than 0.");
            }

            var t = this.Resolve<StartChapterTask>();
            // saveGameData may be null, and it is handed to the task unchanged.
            t.Setup(season, num, saveGameData);
            return t;
        }

        [NotNull]
        public ITask<object> CreateEndChapter([NotNull] IChapter chapter)
        {
            if (chapter == null)
            {
                throw new ArgumentNullException(nameof(chapter));
            }

            // Built with new rather than resolved, so each call gets its own instance bound to the
            // given chapter.
            return new EndChapterTask(this.Resolve<IChapterContoller>(), chapter);
        }
        
        [NotNull]
        public ITask<IChapter> CreateLoadChapter(SeasonChapter seasonChapter, [CanBeNull] ISavedGameData saveGameData = null)
        {
            var t = this.Resolve<LoadChapterTask>();
            // The boolean is forwarded to Setup as a fixed argument.
            t.Setup(seasonChapter, saveGameData, true);
            return t;
        }
        
        [NotNull]
        public ITask<IComics> CreateLoadChapterOrigin(SeasonChapter seasonChapter)
        {
            var t = this.Resolve<LoadChapterOriginTask>();
            t.Setup(seasonChapter);
            return t;
        }

        [NotNull]
        public ITask<object> CreatePreloadChapter(SeasonChapter seasonChapter)
        {
            var t = this.Resolve<PreloadChapterTask>();
            t.Setup(seasonChapter);
            return t;
        }
        
        [NotNull]
        public ITask<IEmbeddedScriptRunner> CreatePrepareLoadChapterTask(SeasonChapter seasonChapter)
        {
            var t = this.Resolve<PrepareLoadChapterTask>();
            t.Setup(seasonChapter);
            return t;
        }

        /// <summary>
        /// Holds no fields of its own to release.
        /// </summary>
        protected override void DoManagedDispose()
        {
        }
    }
}
