/*
 * Shows the investigation launch preloader for a comics and succeeds when the player fires its
 * launch trigger. Setup must provide the comics before Execute. The origin page images then load
 * in parallel with the preloader being shown. The view's loading flag is cleared by whichever
 * comes last: the caller's Ready or the end of the image load. _ready and _loadPageImagesTask
 * together record which has already happened. OnComplete unhooks the trigger, hides and resets the
 * preloader, and interrupts a load that is still running.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Preloader;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
    public class ShowInvestigationLaunchScreenTask : TaskBase, IShowLaunchScreenTask
    {
        private IUIController _uiController;

        private IResourceController _resourceController;

        private IComics _comics;

        /// <summary>
        /// Set only when DoExecute finds the preloader. OnComplete uses a null value to skip view
        /// cleanup.
        /// </summary>
        private IInvestigationLaunchPreloaderView _view;

        /// <summary>
        /// Non-null only while the page image load is running. OnLoadImagesComplete clears it, and
        /// Ready reads null as "loading finished".
        /// </summary>
        private ITask<object> _loadPageImagesTask;

        private ICoroutineRunner _coroutineRunner;

        /// <summary>
        /// Records that Ready was called, so a load finishing later can clear the view's loading
        /// flag itself.
        /// </summary>
        private bool _ready;

        /// <summary>
        /// Contains logics of show location launch screen for investigation.
        /// </summary>
        public ShowInvestigationLaunchScreenTask(
            [NotNull] IUIController uiController,
            [NotNull] IResourceController resourceController,
            [NotNull] ICoroutineRunner coroutineRunner)
        {
            if (uiController == null) { throw new ArgumentNullException("uiController"); }
            if (resourceController == null) { throw new ArgumentNullException("resourceController"); }
            if (coroutineRunner == null) { throw new ArgumentNullException("coroutineRunner"); }

            _uiController = uiController;
            _resourceController = resourceController;
            _coroutineRunner = coroutineRunner;
        }

        protected override string errorDomain
        {
            get { return UIErrorCode.domain; }
        }

        protected override Diagnostic.Logging.LogSection defaultLogSection
        {
            get { return Diagnostic.Logging.LogSection.UI; }
        }

        public void Setup([NotNull] IComics comics)
        {
            if (comics == null) { throw new ArgumentNullException("comics"); }

            _comics = comics;

            this.SetupComplete();
        }

        /// <summary>
        /// May be called only while the task is executing. Calling it more than once has no further
        /// effect.
        /// </summary>
        public void Ready()
        {
            if (!this.isWorkingPhase)
            {
                throw new InvalidOperationException("Ready can be called only on executing task.");
            }

            _ready = true;

            // With no loader created, or the load already finished, the loading indicator is
            // cleared now. Otherwise OnLoadImagesComplete clears it.
            if (_loadPageImagesTask == null || !_loadPageImagesTask.isExecuting)
            {
                _view.isLoading = false;
            }
        }

        protected override void DoExecute()
        {
            if (!this.CheckIsSetupCompletedOrFail()) { return; }

            var view = _uiController.uiView?.investigationLaunchPreloader;
            if (view != null)
            {
                _view = view;
                var loadTask = _resourceController.imageLoaderFactory.CreateOriginComicsPageImagesLoader(
                    _comics.pages);

                if (loadTask != null)
                {
                    _loadPageImagesTask = loadTask;
                    // The load starts before the view is set up. The flow below therefore has to
                    // allow for its callback having already ended the task.
                    _loadPageImagesTask.Execute(this.OnLoadImagesComplete);
                }

                // If the load finished at once and failed the task, stop before showing the
                // preloader.
                if (!this.isWorkingPhase) { return; }

                SAnalytics.progression.ShowChapterOrigin(_comics.season, _comics.chapter);

                // true switches the view into its active state. OnComplete calls Setup with nulls
                // and false to reset it.
                view.Setup(_comics, _coroutineRunner, true);

                _uiController.ShowPreloader(view, this, GetReason());

                _view.launchTrigger.AddTriggerCallback(this.OnLaunchTriggered);
            }
            else
            {
                this.FailWith(UIErrorCode.REQUIRED_VIEW_NOT_DEFINED, "Investigation Launch Preloader not found",
                    Localization.Generated.Lang.uiErrorRequiredViewNotDefinedMsd);
            }
        }

        protected override void OnComplete()
        {
            base.OnComplete();

            if (_view != null)
            {
                _view.launchTrigger.RemoveTriggerCallback(this.OnLaunchTriggered);

                _uiController.HidePreloader(_view, this, GetReason());

                _view.Setup(null, null, false);
            }

            if (_loadPageImagesTask != null)
            {
                if (_loadPageImagesTask.isExecuting)
                {
                    _loadPageImagesTask.Interrupt();
                }

                _loadPageImagesTask = null;
            }
        }

        /// <summary>
        /// Interrupt needs no work of its own. The page load and trigger are cleaned up in
        /// OnComplete, which runs however the task ends.
        /// </summary>
        protected override void DoInterrupt() { }

        protected override void DoManagedDispose()
        {
            _uiController = null;
            _resourceController = null;
            _comics = null;
            _view = null;
            _coroutineRunner = null;
        }

        private void OnLaunchTriggered(ITrigger trigger)
        {
            this.Succeed();
        }

        private void OnLoadImagesComplete(ITaskResult<ITask<object>, object> res)
        {
            // Results from a load that is no longer the current one, or that arrive after the task
            // ended, are ignored.
            if (!this.isWorkingPhase || res.task != _loadPageImagesTask) { return; }

            _loadPageImagesTask = null;

            // The loading flag is cleared only if Ready was already called. Otherwise Ready clears
            // it later, seeing _loadPageImagesTask as null.
            if (_ready && _view != null)
                _view.isLoading = false;

            if (res.error != null)
            {
                // A failed page load fails the whole task, with the load error attached as the
                // cause.
                this.FailWith(UIErrorCode.RESOURCES_LOAD_FAILED, "Load images for origin comics pages failed",
                    Localization.Generated.Lang.uiErrorResourcesLoadFailedMsg,
                    res.error);
            }
        }
    }
}
