/*
 * Moves the investigation to another location as a chain of child tasks: the location controller's
 * change-location task, then adding the timer markers, then an optional setup task passed to the
 * constructor. When a current location already exists, a launch screen built from the chapter's
 * key-point comics runs alongside the chain. In that case the main preloader is not passed to the
 * location change. The task succeeds only when both sides are done. Ready records that the chain
 * has finished, then either calls the launch screen's Ready or succeeds directly. The launch
 * screen's completion succeeds the task once _isReady is set. The investigation controller's
 * location is switched in OnComplete, and only on success.
 */
using Zalrelor.Sherlock.Game.Controller.Location;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;
using Zalrelor.Sherlock.Game.View.UI.Preloader;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    /// <summary>
    /// Задача смены локации в расследовании.
    /// Транзакционная!
    /// </summary>
    public class ChangeLocationInInvestigationTask : InvestigationTask, IUpdatable
    {
        private IInvestigationController _investigationController;
        private IUIController _uiController;
        private IChapter _chapter;
        private IInvestigation _investigation;
        private ILocation _location;
        private ILocationController _locationController;
        private IUpdateManager _updateManager;
        private ITask<object> _changeLocationTask;
        private ITask<object> _showLocationAndTimeTask;
        private ITask<object> _setupTask;
        private IShowLaunchScreenTask _launchScreenTask;

        /// <summary>
        /// _readyOnUpdate makes the next Update call Ready after the setup task succeeds. _isReady
        /// records that the chain has finished, which the launch screen callback checks.
        /// </summary>
        private bool _readyOnUpdate;
        private bool _isReady;

        public ChangeLocationInInvestigationTask([NotNull]ILocationController locationController,
            [NotNull]IInvestigationController investigationController, [NotNull]IUIController uiController,
            [NotNull]IUpdateManager updateManager, [NotNull]IChapter chapter, [NotNull]IInvestigation investigation, [NotNull]ILocation location, ITask<object> setupTask = null)
        {
            if (locationController == null)
                throw new ArgumentNullException("locationController");
            if (investigationController == null)
                throw new ArgumentNullException("investigationController");
            if (uiController == null)
                throw new ArgumentNullException("uiController");
            if (updateManager == null)
                throw new ArgumentNullException("updateManager");
            if (chapter == null)
                throw new ArgumentNullException("chapter");
            if (investigation == null)
                throw new ArgumentNullException("investigation");
            if (location == null)
                throw new ArgumentNullException("location");

            _locationController = locationController;
            _investigationController = investigationController;
            _uiController = uiController;
            _location = location;
            
            _setupTask = setupTask;

            _updateManager = updateManager;
            _chapter = chapter;
            _investigation = investigation;
        }

        public void Update()
        {
            if (_readyOnUpdate)
                Ready();
        }

        protected override void DoExecute()
        {
            IShowLaunchScreenTask showLaunchScreenTask = null;

            // Скрин разбитого экрана показываем при смене локации. Только если уже были на локации.
            if (_investigation.currentLocation != null)
            {
                var locationChange = _chapter;
                
                showLaunchScreenTask = _uiController.CreateShowLocationLaunchScreen(locationChange.keyPointsComics);

                // Stored before Execute so the callback can recognise its own task by reference,
                // and so OnComplete can interrupt it while it still runs.
                _launchScreenTask = showLaunchScreenTask;

                if (showLaunchScreenTask != null)
                {
                    // The launch screen is not run as a child task; it runs beside the location
                    // chain and reports back through its own callback.
                    showLaunchScreenTask.Execute(OnShowLaunchScreenComplete);
                }
            }

            IMainPreloaderView mainPreloader = null;
            // Only one loading visual is used: the main preloader goes to the location change only
            // when there is no launch screen; otherwise null is passed.
            if (showLaunchScreenTask == null)
                mainPreloader = _uiController.uiView?.mainPreloader;

            _changeLocationTask = _locationController.CreateChangeLocation(_location, mainPreloader);
            ExecuteChildTask(_changeLocationTask, OnChangeLocation);
        }

        protected override void OnComplete()
        {
            // Undoes the update registration made in OnSetupScene, so Update does not keep firing
            // after completion.
            if (_readyOnUpdate)
                _updateManager.CancelUpdate(this);

            if (_launchScreenTask != null)
            {
                if (_launchScreenTask.isExecuting)
                    _launchScreenTask.Interrupt();

                _launchScreenTask = null;
            }

            if (result.error == null)
            {
                // ChangeLocation is called only on success; a failed run does not switch the
                // controller's location.
                _investigationController.ChangeLocation(_location);
            }

            _readyOnUpdate = false;
            _isReady = false;

            base.OnComplete();
        }

        protected override void DoInterrupt()
        {

        }

        protected override void DoManagedDispose()
        {
            _investigationController = null;
            _updateManager = null;
            _chapter = null;
            _investigation = null;
            _location = null;
            _locationController = null;
            _uiController = null;

            // The child tasks are disposed here. The setup task is run through DisableAutoDispose,
            // so it is disposed in this method.
            _changeLocationTask?.Dispose();
            _changeLocationTask = null;

            _showLocationAndTimeTask?.Dispose();
            _showLocationAndTimeTask = null;

            _setupTask?.Dispose();
            _setupTask = null;
        }

        private void OnChangeLocation(ITaskResult<ITask<object>, object> taskResult)
        {
            if (isWorkingPhase)
            {
                if (taskResult.error == null)
                {
                    ExecuteChildTask(
                        _investigationController.CreateAddActionWithTimerMarkersOnLocation(),
                        OnSetupActionTimerMarkersPrefabActionsComplete
                        );
                }
                else
                {
                    FailWith(InvestigationErrorCode.CANT_CHANGE_LOCATION,
                        "Can't change location",
                        Lang.investigationErrorCantChangeLocationMsg,
                        taskResult.error);
                }
            }
        }

        private void OnSetupActionTimerMarkersPrefabActionsComplete(ITaskResult<ITask<object>, object> taskResult)
        {
            if (isWorkingPhase)
            {
                // A failure to add timer markers is only logged; the chain still continues to the
                // setup task or to Ready.
                if (taskResult.error != null)
                {
                    Zalrelor.UnityCoreLib.Core.Logger.ULog.Error(taskResult.error.description);
                }

                if (_setupTask != null)
                {
                    // The setup task is optional; without it, the chain is ready as soon as the
                    // markers are placed.
                    ExecuteChildTask(this.DisableAutoDispose(_setupTask), OnSetupScene);
                }
                else
                {
                    Ready();
                }
            }
        }

        private void OnSetupScene(ITaskResult<ITask<object>, object> taskResult)
        {
            if (!isWorkingPhase) return;

            if (taskResult.error == null)
            {
                // Ready is not called directly after setup; because the task is registered for
                // updates, the next Update call runs Ready.
                _readyOnUpdate = true;
                _updateManager.RegisterForUpdate(this);
            }
            else
            {
                FailWith(InvestigationErrorCode.LOCATION_SETUP_AFTER_CHANGE_FAILED,
                    "Location setup failed",
                    Lang.investigationErrorLocationSetupAfterChangeFailedMsg,
                    taskResult.error);
            }
        }

        private void OnShowLaunchScreenComplete(ITaskResult<ITask<object>, object> res)
        {
            // Callbacks from a launch screen other than the stored one, or after the stored one
            // was cleared, are ignored.
            if (!isWorkingPhase || _launchScreenTask != res.task) return;

            // The field is cleared first, so a later Ready succeeds directly instead of calling
            // into the finished launch screen.
            _launchScreenTask = null;

            if (res.error == null)
            {
                // If the chain is not ready yet, only a warning is logged and the task keeps
                // running; with _launchScreenTask now null, the later Ready succeeds the task.
                if (_isReady)
                    Succeed();
                else
                    Zalrelor.UnityCoreLib.Core.Logger.ULog.Warn("Show location change launch screen completed, but we are not ready");
            }
            else
            {
                FailWith(InvestigationErrorCode.SHOW_LOCATION_LAUNCH_SCREEN_FAILED,
                    "Show location change launch screen failed",
                    Lang.investigationErrorShowLocationLaunchScreenFailedFailedMsg,
                    res.error);
            }
        }

        private void Ready()
        {
            _isReady = true;

            // If a launch screen is still running, success waits for its callback. Without one,
            // for example on the investigation's first location, the task succeeds now.
            if (_launchScreenTask != null)
                _launchScreenTask.Ready();
            else
                Succeed();
        }
    }
}
