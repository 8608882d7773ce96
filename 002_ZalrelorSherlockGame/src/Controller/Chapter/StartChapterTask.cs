/*
 * Starts a chapter and runs its investigation. Without saved game data, it first loads the
 * chapter's origin comics. It then shows the investigation launch screen, or the main preloader
 * when the comics have no pages, and starts loading the chapter right after. In that flow the
 * investigation is launched only after the chapter has loaded and the launch screen has then
 * finished. With saved game data, the origin and launch screen are skipped and the launch follows
 * the chapter load directly. The loaded chapter is stored as the predefined result, and the
 * run-investigation child completes the task.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Chapter
{
    public class StartChapterTask : ChapterTask<IChapter>
    {
        private IChapterContoller _chapterController;
        private IInvestigationController _investigationController;
        private IUIController _uiController;
        private IChapterTaskFactory _chapterTaskFactory;

        /// <summary>
        /// Season and chapter number come from Setup, are used for both the origin load and the
        /// chapter load, and are reset on dispose.
        /// </summary>
        private ushort _season;
        private ushort _num;

        /// <summary>
        /// When null, the fresh-start flow with origin comics runs; otherwise the data is passed to
        /// the chapter load.
        /// </summary>
        [CanBeNull]
        private ISavedGameData _saveGameData;

        /// <summary>
        /// This holds the launch screen currently showing. It is cleared when its callback is
        /// handled or on completion, and callbacks from any other task instance are ignored.
        /// </summary>
        private IShowLaunchScreenTask _investigationLaunchScreenTask;

        /// <summary>
        /// This flag is set only in the user-action flow, once the chapter has loaded and the
        /// launch screen has been told it may finish.
        /// </summary>
        private bool _isReady;

        /// <summary>
        /// When true, the launch waits for the launch screen to finish. It is cleared for saved
        /// games, and also when the comics have no pages so the launch follows the chapter load.
        /// </summary>
        private bool _launchByUserAction;

        /// <summary>
        /// This records whether ShowMainPreloader returned true. Launch or completion hides the
        /// preloader once and then clears the flag.
        /// </summary>
        private bool _isMainPreloaderShowed;

        public StartChapterTask([NotNull] IChapterContoller chapterController,
            [NotNull] IInvestigationController investigationController,
            [NotNull] IUIController uiController,
            [NotNull] IChapterTaskFactory chapterTaskFactory)
        {
            if (chapterController == null) throw new ArgumentNullException(nameof(chapterController));
            if (investigationController == null) throw new ArgumentNullException(nameof(investigationController));
            if (uiController == null) throw new ArgumentNullException(nameof(uiController));
            if (chapterTaskFactory == null) throw new ArgumentNullException(nameof(chapterTaskFactory));

            _chapterController = chapterController;
            _investigationController = investigationController;
            _uiController = uiController;
            _chapterTaskFactory = chapterTaskFactory;
        }

        public void Setup(ushort season, ushort num, ISavedGameData saveGameData = null)
        {
            // Season 0 is rejected, while chapter number 0 is accepted.
            if (season == 0) throw new ArgumentOutOfRangeException(nameof(season), season, "Should be greater than 0.");

            this._season = season;
            this._num = num;
            this._saveGameData = saveGameData;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                // The flag is reset so a new execution waits for a fresh chapter load before it
                // counts as ready.
                this._isReady = false;

                if (this._saveGameData == null)
                {
                    this._launchByUserAction = true;
                    LoadChapterOrigin(this._season, this._num);
                }
                else
                {
                    this._launchByUserAction = false;
                    LoadChapter();
                }
            }
        }

        protected override void DoInterrupt() { }

        protected override void DoManagedDispose()
        {
            _chapterController = null;
            _investigationController = null;
            _uiController = null;
            _chapterTaskFactory = null;

            this._season = default;
            this._num = default;
            this._saveGameData = default;
        }

        protected override void OnComplete()
        {
            // Cleanup runs after the base completion, on both success and failure. A launch screen
            // that is still running is interrupted and the preloader is hidden.
            base.OnComplete();
            if (this._investigationLaunchScreenTask != null)
            {
                if (this._investigationLaunchScreenTask.isExecuting) this._investigationLaunchScreenTask.Interrupt();
                this._investigationLaunchScreenTask = null;
            }

            if (this._isMainPreloaderShowed)
            {
                this._uiController.HideMainPreloader(this, GetReason(null), false);
                this._isMainPreloaderShowed = false;
            }

            this._isReady = false;
            this._launchByUserAction = false;
        }

        private void LoadChapterOrigin(ushort season, ushort num)
        {
            var seasonChapter = new SeasonChapter(season, num);
            var loadOriginTask = _chapterTaskFactory.CreateLoadChapterOrigin(seasonChapter);
            ExecuteChildTask(loadOriginTask, OnLoadChapterOrigin);
        }

        private void OnLoadChapterOrigin(ITaskResult<ITask<IComics>, IComics> taskResult)
        {
            if (isWorkingPhase)
            {
                if (taskResult.error == null)
                {
                    this.ShowInvestigationLaunchScreen(taskResult.data);
                    this.LoadChapter();
                }
                else
                {
                    FailWith(ChapterErrorCode.CANT_LOAD_ORIGIN,
                        "Can't load origin for chapter",
                        Lang.chapterErrorCantLoadOriginMsg,
                        taskResult.error);
                }
            }
        }

        private void ShowInvestigationLaunchScreen(IComics comics)
        {
            // A comics with no pages shows no launch screen. The main preloader is shown instead,
            // and the user-action flag is cleared so the chapter load leads straight to Launch.
            if (comics.pages.Length > 0)
            {
                var task = this._uiController.CreateShowInvestigationLaunchScreen(comics);
                this._investigationLaunchScreenTask = task;
                task.Execute(OnInvestigationLaunch);
            }
            else
            {
                this._launchByUserAction = false;
                this._isMainPreloaderShowed =
                    _uiController.ShowMainPreloader(this, GetReason("There is no origin comics"));
            }

            if (this._isReady) ReadyForLaunch();
        }

        private void OnInvestigationLaunch(ITaskResult<ITask<object>, object> taskResult)
        {
            // Results are ignored after the working phase and from any screen task other than the
            // current one, such as a screen already cleared on completion.
            if (!isWorkingPhase || _investigationLaunchScreenTask != taskResult.task) return;

            this._investigationLaunchScreenTask = null;
            if (taskResult.error == null)
            {
                // If the screen finishes before the chapter has loaded, only a warning is logged
                // and no launch starts here.
                if (this._isReady) Launch();
                else ULog.Warn($"Show investigation launch screen completed, but we are not ready");
            }
            else
            {
                FailWith(ChapterErrorCode.SHOW_INVESTIGATION_LAUNCH_SCREEN_FAILED,
                    "Show investigation launch screen failed",
                    Lang.chapterErrorShowInvestigationLaunchScreenFailedMsg,
                    taskResult.error);
            }
        }

        private void LoadChapter()
        {
            // The load starts only while the task is working, for example when the origin callback
            // arrives late.
            if (isWorkingPhase)
            {
                var seasonChapter = new SeasonChapter(_season, _num);
                var task = this._chapterController.CreateLoadChapter(seasonChapter, this._saveGameData);
                ExecuteChildTask(task, OnLoadChapter);
            }
        }

        private void OnLoadChapter(ITaskResult<ITask<IChapter>, IChapter> res)
        {
            if (!isWorkingPhase) return;

            if (res.error == null)
            {
                // The chapter is stored before launching, so it is already set when the
                // run-investigation child completes the task.
                predefinedResult = res.data;

                ReadyForLaunch();
            }
            else
            {
                FailWith(ChapterErrorCode.CHAPTER_LOAD_FAILED,
                    "Load chapter failed.",
                    Lang.chapterErrorChapterLoadFailedMsg,
                    res.error);
            }
        }

        private void ReadyForLaunch()
        {
            // In the user-action flow this only marks readiness and signals the launch screen, and
            // Launch then comes from OnInvestigationLaunch. Otherwise it launches at once.
            if (this._launchByUserAction) {
                this._isReady = true;
                this._investigationLaunchScreenTask?.Ready();
            } else
                Launch();
        }

        private void Launch() 
        {
            // The preloader is hidden before the investigation starts, and the flag is cleared so
            // completion does not hide it a second time.
            if (this._isMainPreloaderShowed)
            {
                this._uiController.HideMainPreloader(this, GetReason(null), false);
                this._isMainPreloaderShowed = false;
            }

            // Запустили расследование
            var taskRun = this._investigationController.CreateRunInvestigation();
            // This child's outcome completes the task: a failure is reported as
            // RUN_INVESTIGATION_FAILED with the localized message.
            ExecuteChildTaskAndComplete(taskRun,
                ChapterErrorCode.RUN_INVESTIGATION_FAILED,
                "Run investigation from start chapter did fail",
                Lang.chapterErrorRunInvestigationFailedMsg);
        }
    }
}
