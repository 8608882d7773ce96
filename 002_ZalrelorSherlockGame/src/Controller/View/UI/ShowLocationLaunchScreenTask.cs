/*
 * Shows the location launch preloader with the comics' key point pages and succeeds when the
 * player fires the launch trigger. DoExecute starts loading the page images and sets each key
 * point page's canShow flag. A page is marked if it has not been shown before and none of its
 * dependency missions is incomplete. If no page qualifies, the most recently recorded shown page
 * that is still available is marked instead. On completion the page numbers the view reports as
 * shown are saved to settings, so later launches skip them. Image load failures are only logged
 * and never fail the task.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Preloader;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
    public class ShowLocationLaunchScreenTask : TaskBase, IShowLaunchScreenTask
    {
        private IUIController _uiController;

        private IResourceController _resourceController;

        private ISettingsController _settingsController;

        private IInvestigationController _investigationController;

        private IComics _comics;

        private ILocationLaunchPreloaderView _view;

        private ITask<object> _loadPageImagesTask;

        private ICoroutineRunner _coroutineRunner;

        /// <summary>
        /// Cached from the view so OnComplete can unhook the callback even when the view was set
        /// up. It stays null if DoExecute failed.
        /// </summary>
        private ITrigger _launchTrigger;

        private IPlayerController _playerController;

        /// <summary>
        /// Contains logics of show location launch screen.
        /// </summary>
        public ShowLocationLaunchScreenTask(
            [NotNull] IUIController uiController,
            [NotNull] IResourceController resourceController,
            [NotNull] ISettingsController settingsController,
            [NotNull] IInvestigationController investigationController,
            [NotNull] IPlayerController playerController,
            [NotNull] ICoroutineRunner coroutineRunner)
        {
            if (uiController == null) { throw new ArgumentNullException("uiController"); }
            if (resourceController == null) { throw new ArgumentNullException("resourceController"); }
            if (settingsController == null) { throw new ArgumentNullException("settingsController"); }
            if (investigationController == null) { throw new ArgumentNullException("investigationController"); }
            if (playerController == null) { throw new ArgumentNullException("playerController"); }
            if (coroutineRunner == null) { throw new ArgumentNullException("coroutineRunner"); }

            _uiController = uiController;
            _resourceController = resourceController;
            _settingsController = settingsController;
            _investigationController = investigationController;
            _coroutineRunner = coroutineRunner;
            _playerController = playerController;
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
        /// Clears the loading indicator immediately, whether or not the page image load has
        /// finished.
        /// </summary>
        public void Ready()
        {
            if (!this.isWorkingPhase)
            {
                throw new InvalidOperationException("Ready can be called only on executing task.");
            }

            _view.isLoading = false;
        }

        protected override void DoExecute()
        {
            if (!this.CheckIsSetupCompletedOrFail()) { return; }

            var view = _uiController.uiView?.locationLaunchPreloader;
            // Both the preloader and a current investigation are required. Missing either fails
            // with REQUIRED_VIEW_NOT_DEFINED.
            if (view != null && _investigationController.investigation != null)
            {
                _view = view;
                var loadTask = _resourceController.imageLoaderFactory.CreateKeyPointComicsPageImagesLoader(
                    _comics.pages);

                // The image load runs in parallel with the page selection below. Its completion
                // never changes the loading flag or the task outcome.
                if (loadTask != null)
                {
                    _loadPageImagesTask = loadTask;
                    _loadPageImagesTask.Execute(this.OnLoadImagesComplete);
                }

                var showedKeyPoints = _settingsController.localSettings.showedKeyPoints;
                // Миссии текущего расследования для проверки доступности для показа.
                var missions = _investigationController.investigation.missions;
                var pages = _comics.pages;

                // Показываем первую доступную точку, на которой еще не были.
                var hasCanShowPages = false;
                // First pass. Example: pages 1, 2 and 3, with page 1 already shown, page 2
                // depending on an incomplete mission and page 3 free. The pass gives false, false,
                // true, and hasCanShowPages becomes true.
                for (var i = 0; i < pages.Length; i++)
                {
                    var canShow = false;
                    if (pages[i] is IKeyPointComicsPage page)
                    {
                        // Проверяем, не показывали ли мы эту страницу ранее.
                        if (!showedKeyPoints.Contains(page.num))
                        {
                            // Проверяем, доступна ли страница для показа
                            canShow = this.IsAvailablePage(page, missions);
                        }

                        // Every key point page gets an explicit value, false included. So when no
                        // page qualifies, all flags are false before the fallback. Pages that are
                        // not key points keep their flag.
                        page.canShow = canShow;

                        if (canShow)
                        {
                            hasCanShowPages = true;
                        }
                    }
                }

                // Показываем первую просмотренную в прошлый раз точку,
                // если все точки показаны.
                var showedKeyPointsLength = showedKeyPoints.Length;
                // Fallback, only when nothing new is showable and something was shown before. It
                // walks showedKeyPoints from the last entry backwards, and for each number
                // searches pages from the end.
                if (!hasCanShowPages && showedKeyPointsLength > 0)
                {
                    while (showedKeyPointsLength-- > 0)
                    {
                        var pagesLength = pages.Length;
                        var foundedPage = false;

                        // Найдем страницу по номеру.
                        while (pagesLength-- > 0)
                        {
                            if (pages[pagesLength] is IKeyPointComicsPage page
                                && page.num == showedKeyPoints[showedKeyPointsLength])
                            {
                                // If the page with this number is blocked by an incomplete
                                // mission, the search for this number stops and the previous
                                // recorded number is tried. Example: with recorded [1, 3] and page
                                // 3 blocked, page 1 is checked next.
                                if (!this.IsAvailablePage(page, missions))
                                    break;

                                page.canShow = true;
                                foundedPage = true;
                                break;
                            }
                        }

                        // Only one fallback page is marked. A recorded number with no matching
                        // page simply moves on to the previous entry.
                        if (foundedPage)
                            break;
                    }
                }

                // The view gets the current player along with the comics. true activates it, and
                // OnComplete passes false with nulls to reset it.
                view.Setup(_playerController.current, _comics, _coroutineRunner, true);

                _uiController.ShowPreloader(view, this, GetReason());
                _launchTrigger = _view.launchTrigger;
                _launchTrigger.AddTriggerCallback(this.OnLaunchTriggered);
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

            _launchTrigger?.RemoveTriggerCallback(this.OnLaunchTriggered);

            if (_view != null)
            {
                // The view reports which pages were actually shown. Their numbers are copied into
                // an array in view order for the settings call.
                var pages = _view.showedPages;
                var pagesCount = pages.count;
                // Settings are updated only when at least one page was shown. An empty list leaves
                // the stored key points unchanged.
                if (pagesCount > 0)
                {
                    var num = new ushort[pagesCount];
                    for (var i = 0; i < pagesCount; i++)
                    {
                        num[i] = pages[i].num;
                    }

                    _settingsController.AddShowedKeyPoints(num);
                }

                _uiController.HidePreloader(_view, this, GetReason());

                _view.Setup(_playerController.current, null, null, false);
            }

            // An image load still running when the task ends is interrupted, so its callback does
            // not arrive for a finished task.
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
        /// Interrupt needs no work of its own. The trigger, view and load are cleaned up in
        /// OnComplete.
        /// </summary>
        protected override void DoInterrupt() { }

        protected override void DoManagedDispose()
        {
            _uiController = null;
            _resourceController = null;
            _settingsController = null;
            _investigationController = null;
            _comics = null;
            _view = null;
            _coroutineRunner = null;
            _loadPageImagesTask = null;
            _launchTrigger = null;
            _playerController = null;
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

            // A failed page image load is logged with the season, chapter and location index when
            // an investigation exists. The preloader stays usable.
            if (res.error != null)
            {
                var investigation = _investigationController.investigation;
                if (investigation != null)
                {
                    ULog.Error("Load images for key point comics pages failed." +
                               $" s{investigation.chapter.season}" +
                               $"c{investigation.chapter.num}" +
                               $" l{investigation.currentLocationIndex}");
                }
                else
                {
                    ULog.Error("Load images for key point comics pages failed.");
                }
            }
        }

        /// <summary>
        /// A page is available unless one of its dependency numbers matches a mission that is not
        /// completed. Dependency numbers with no matching mission do not block it, and a page with
        /// no dependencies is always available.
        /// </summary>
        private bool IsAvailablePage(IKeyPointComicsPage page, IMission[] missions)
        {
            var depsLength = page.dependencies.Length;
            for (var j = 0; j < depsLength; j++)
            {
                var pageDepNum = page.dependencies[j];

                var missionsLength = missions.Length;
                for (var m = 0; m < missionsLength; m++)
                {
                    var mission = missions[m];
                    // Any incomplete mission with the matching number blocks the page, even if
                    // another mission with the same number is completed.
                    if (mission.num == pageDepNum && !mission.isCompleted)
                        return false;
                }
            }

            return true;
        }
    }
}
