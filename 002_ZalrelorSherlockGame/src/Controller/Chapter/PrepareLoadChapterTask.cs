/*
 * Produces an initialized embedded-script runner for one season and chapter. After Setup,
 * execution checks whether localization for that chapter is already present. If it is not, a
 * localization-load child task runs first. In either case the investigation scripts are then
 * loaded as a child task. The runner that comes back has Init called on it, and only if Init does
 * not throw does the task succeed with that runner as its result. Each failing step fails the task
 * with its own chapter error code, and every callback ignores results that arrive outside the
 * working phase.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Chapter
{
    public class PrepareLoadChapterTask : TaskBase<IEmbeddedScriptRunner>
    {
        private IInvestigationController _investigationController;
        private ILocalizationController _localizationController;

        /// <summary>
        /// The season and chapter come from Setup and are read by every later step; they are reset
        /// to default on dispose.
        /// </summary>
        private SeasonChapter _seasonChapter;

        public PrepareLoadChapterTask([NotNull] IInvestigationController investigationController,
            [NotNull] ILocalizationController localizationController)
        {
            _investigationController = investigationController
                                       ?? throw new ArgumentNullException(nameof(investigationController));
            _localizationController = localizationController
                                      ?? throw new ArgumentNullException(nameof(localizationController));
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
            // The data load begins only after the setup check passes; a task that was never set up
            // fails there instead.
            if (CheckIsSetupCompletedOrFail()) LoadChapterData();
        }

        protected override void OnComplete()
        {
            // The trace is written only on success, before the base completion runs.
            if (result.error == null) Trace("Chapter loaded");

            base.OnComplete();
        }

        protected override void DoInterrupt() { }

        protected override void DoManagedDispose()
        {
            _investigationController = null;
            _localizationController = null;

            _seasonChapter = default;
        }

        private void LoadChapterData()
        {
            // This guard stops the loading chain if the task is no longer in its working phase
            // when this method is reached.
            if (!this.isWorkingPhase) return;

            var season = _seasonChapter.season;
            var chapterNum = _seasonChapter.chapter;

            Trace($"Preload chapter: season <{season}>, num <{chapterNum}>");

            // Check is preloaded 
            if (_localizationController.HasChapterLocalization(season, chapterNum))
                LoadInvestigation(season, chapterNum);
            else
                LoadChapterLocalization();
        }

        private void LoadChapterLocalization()
        {
            var seasonChapter = _seasonChapter;
            var loadLocalizationTask = _localizationController.CreateChapterLocalizationLoader(seasonChapter.season,
                seasonChapter.chapter);
            this.ExecuteChildTask(loadLocalizationTask, OnLoadChapterLocalization);
        }

        /// <summary>
        /// The localization task yields no useful data; only its error decides whether the scripts
        /// are loaded next.
        /// </summary>
        private void OnLoadChapterLocalization(ITaskResult<ITask<object>, object> taskResult)
        {
            if (this.isWorkingPhase)
            {
                if (taskResult.error == null)
                {
                    // Season and chapter are read from the stored pair again, so this path loads
                    // the same scripts as the path where localization was already present.
                    LoadInvestigation(_seasonChapter.season, _seasonChapter.chapter);
                }
                else
                {
                    FailWith(ChapterErrorCode.CANT_LOAD_LOCALIZATION,
                        "Can't load localization for chapter",
                        Lang.chapterErrorCantLoadLocalizationMsg,
                        taskResult.error);
                }
            }
        }

        /// <summary>
        /// Both paths meet here: the one where localization was already present and the one where
        /// it has just been loaded.
        /// </summary>
        private void LoadInvestigation(ushort season, ushort chapterNum)
        {
            var task = _investigationController.CreateInvestigationScriptsLoad(season, chapterNum);
            this.ExecuteChildTask(task, OnLoadInvestigation);
        }

        private void OnLoadInvestigation(ITaskResult<ITask<IEmbeddedScriptRunner>, IEmbeddedScriptRunner> taskResult)
        {
            if (this.isWorkingPhase)
            {
                if (taskResult.error == null)
                {
                    var runner = taskResult.data;
                    // Init runs before Succeed, so whoever receives the runner from this task gets
                    // one that has already been initialized.
                    try
                    {
                        runner.Init();
                    }
                    catch (Exception exception)
                    {
                        // After this failure, execution returns without reaching Succeed below.
                        FailWithException(ChapterErrorCode.INVESTIGATION_SCRIPT_INIT_FAILED,
                            "Can't initialize script runner",
                            Lang.chapterErrorPrepareLoadFailed,
                            exception);
                        return;
                    }

                    Succeed(runner);
                }
                else
                {
                    // A failed script load is reported separately from a failed Init, with its own
                    // error code and message.
                    FailWith(ChapterErrorCode.CANT_LOAD_INVESTIGATION_SCRIPT,
                        "Can't load investigation script",
                        Lang.chapterErrorCantLoadInvestigationScriptMsg,
                        taskResult.error);
                }
            }
        }
    }
}
