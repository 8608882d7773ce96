/*
 * Preloads a chapter as a chain of child tasks. First, a prepare-load task from the chapter task
 * factory yields a script runner. The runner then supplies the chapter data, and the chapter
 * factory turns that data into a chapter model. Finally, the resource controller's
 * chapter-resource load runs as the last child and completes this task. Setup with the season and
 * chapter must come first; otherwise execution fails the setup check. Each stage reports its own
 * chapter error code and stops the chain at the first failure. The created chapter is not this
 * task's result, because the task is non-generic.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Chapter
{
    public class PreloadChapterTask : TaskBase
    {
        private IResourceController _resourceController;
        private IChapterFactory _chapterFactory;
        private IChapterTaskFactory _chapterTaskFactory;

        /// <summary>
        /// The season and chapter pair is stored by Setup and passed on unchanged to the
        /// prepare-load task.
        /// </summary>
        private SeasonChapter _seasonChapter;

        public PreloadChapterTask([NotNull] IResourceController resourceController,
            [NotNull] IChapterFactory chapterFactory,
            [NotNull] IChapterTaskFactory chapterTaskFactory)
        {
            _resourceController = resourceController
                                  ?? throw new ArgumentNullException(nameof(resourceController));
            _chapterFactory = chapterFactory
                              ?? throw new ArgumentNullException(nameof(chapterFactory));
            _chapterTaskFactory = chapterTaskFactory
                                  ?? throw new ArgumentNullException(nameof(chapterTaskFactory));
        }

        protected override string errorDomain => ChapterErrorCode.domain;
        protected override LogSection defaultLogSection => LogSection.Chapter;

        public void Setup(SeasonChapter seasonChapter)
        {
            _seasonChapter = seasonChapter;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                // The chain starts only once setup is complete. Otherwise the check itself fails
                // the task and no child task is created.
                var prepareLoadTask = _chapterTaskFactory.CreatePrepareLoadChapterTask(_seasonChapter);
                ExecuteChildTask(prepareLoadTask, OnPrepareLoadChapter);
            }
        }

        protected override void OnComplete()
        {
            // The trace is written only on success. The base completion runs in every case.
            if (result.error == null) Trace("Chapter loaded");

            base.OnComplete();
        }

        protected override void DoInterrupt() { }

        protected override void DoManagedDispose()
        {
            _chapterFactory = null;
            _chapterTaskFactory = null;
            _resourceController = null;

            _seasonChapter = default;
        }

        private void OnPrepareLoadChapter(ITaskResult<ITask<IEmbeddedScriptRunner>, IEmbeddedScriptRunner> taskResult)
        {
            // Child results that arrive after the task has left its working phase are dropped, so
            // a late result cannot restart the chain.
            if (!isWorkingPhase) return;

            if (taskResult.error == null)
            {
                var runner = taskResult.data;

                CreateModels(runner);
            }
            else
            {
                FailWith(ChapterErrorCode.PREPARE_LOAD_FAILED,
                    "Prepare load failed",
                    Lang.chapterErrorPrepareLoadFailed,
                    taskResult.error);
            }
        }

        private void CreateModels(IEmbeddedScriptRunner runner)
        {
            ChapterData data;

            // Script code can throw any exception type, so all of them are caught here. The return
            // after the failure keeps the unassigned data from reaching the factory.
            try
            {
                data = runner.GetChapterData();
            }
            catch (Exception exc)
            {
                FailWithException(ChapterErrorCode.GET_CHAPTER_DATA_FROM_ES,
                    "Exception while getting chapter data from ES.",
                    Lang.chapterErrorGetChapterDataFromEsMsg,
                    exc);
                return;
            }

            IChapter chapter;
            // Only ArgumentException from the chapter factory is turned into INVALID_CHAPTER_DATA.
            // Any other exception type leaves this callback uncaught.
            try
            {
                chapter = _chapterFactory.CreateChapter(data);
            }
            catch (ArgumentException exc)
            {
                FailWithException(ChapterErrorCode.INVALID_CHAPTER_DATA,
                    "Exception while creating chapter model by data from ES.",
                    Lang.chapterErrorInvalidChapterDataMsg,
                    exc);
                return;
            }

            // The chapter trace is written after the resource load has been started.
            LoadChapterResources(chapter);

            Trace(LogSection.ChapterExt, $"Chapter created: {chapter}");
        }

        private void LoadChapterResources([NotNull] IChapter chapter)
        {
            var resourceTask = _resourceController.CreateLoadChapterResource(chapter, false);
            // The task's outcome depends on this child: success completes the task, and failure
            // fails it with CANT_LOAD_RESOURCES and the localized message.
            ExecuteChildTaskAndComplete(resourceTask,
                ChapterErrorCode.CANT_LOAD_RESOURCES,
                "Can't load resources for chapter",
                Lang.chapterErrorCantLoadResourcesMsg);
        }
    }
}
