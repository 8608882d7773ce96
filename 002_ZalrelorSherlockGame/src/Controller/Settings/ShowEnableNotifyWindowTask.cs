/*
 * Shows a window asking the player to turn on push notifications and handles its two buttons.
 * Pressing later records a negative answer and closes the window. Pressing enable records a
 * positive answer and starts an enable task from the push controller. Its result is stored in the
 * settings controller, and the window closes only when notifications ended up on; an error shows
 * an alert and leaves the window open. _setNotifyEnabledTask marks the current request and lets
 * OnComplete interrupt it. The trigger callbacks added in DoSetupWindow are removed in OnComplete.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.PushNotification;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Window.Settings;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Settings
{
	public class ShowEnableNotifyWindowTask : ShowWindowTask<IUIEnableNotifyWindow>
	{
        private ISettingsController 					  _settingsController;
        private IPushNotificationController 			  _pushNotificationController;
        /// <summary>
        /// The enable request in flight, or null; results from any other task are ignored by
        /// OnRequestPermission.
        /// </summary>
        private ITask<bool> 						  	  _setNotifyEnabledTask;

        /// <summary>
        /// The window, audio and animation dependencies go to ShowWindowTask; the push and settings
        /// controllers are kept for the button handlers.
        /// </summary>
        public ShowEnableNotifyWindowTask(
			[NotNull] IWindowController                 windowController,
			[NotNull] IAudioController                  audioController,
            [NotNull] ISettingsController               settingsController,
			[NotNull] IPushNotificationController       pushNotificationController,
            [NotNull] IUIAnimationFactory		        uiAnimationFactory) : base(windowController,
                                                                                   audioController,
                                                                                   uiAnimationFactory)
		{
            if (pushNotificationController == null) { throw new ArgumentNullException(nameof(pushNotificationController)); }
            if (audioController == null) { throw new ArgumentNullException(nameof(audioController)); }

			_pushNotificationController = pushNotificationController;
            _settingsController         = settingsController;
		}

        protected override string 	   errorDomain        { get { return SettingsErrorCode.domain; } }
        protected override LogSection  defaultLogSection  { get { return LogSection.Settings; } }

        /// <summary>
        /// Does nothing beyond handing the window to SetupComplete; the factory calls it right
        /// after resolving the task.
        /// </summary>
        public void Setup([NotNull] IUIEnableNotifyWindow window)
        {
            SetupComplete(window);
        }

        /// <summary>
        /// No preparation task is supplied, whereas the settings window loads community icons at
        /// this point.
        /// </summary>
        protected override ITask<object> CreatePrepareTask()
        {
            return null;
        }

        protected override void DoSetupWindow()
        {
            _window.enableTrigger.AddTriggerCallback(OnEnableTriggered);
            _window.laterTrigger.AddTriggerCallback(OnLaterTriggered);
        }

        protected override void OnComplete()
        {
            // An enable request still running when the task ends is interrupted; the field is
            // cleared in either case.
            if (_setNotifyEnabledTask != null && _setNotifyEnabledTask.isExecuting)
            {
                _setNotifyEnabledTask.Interrupt();
            }
            _setNotifyEnabledTask = null;

            // The callbacks are removed before base.OnComplete so the buttons stop calling into
            // this task.
            _window.enableTrigger.RemoveTriggerCallback(OnEnableTriggered);
            _window.laterTrigger.RemoveTriggerCallback(OnLaterTriggered);

            base.OnComplete();
        }

        protected override void DoManagedDispose()
        {
            _settingsController = null;
            _pushNotificationController = null;
        }

        private void OnLaterTriggered(ITrigger trigger)
        {
            SAnalytics.app.NotificationEnableAnswer(false);
            Close();
        }

        private void OnEnableTriggered(ITrigger trigger)
        {
            SAnalytics.app.NotificationEnableAnswer(true);

            // A second press while a request is running replaces that request. The field is
            // cleared before Interrupt, so if the old task reports back, OnRequestPermission sees
            // a different task and ignores it.
            if (_setNotifyEnabledTask != null && _setNotifyEnabledTask.isExecuting)
            {
                var oldTask = _setNotifyEnabledTask;
                _setNotifyEnabledTask = null;
                oldTask.Interrupt();
            }

            var task = _pushNotificationController.CreatePushNotificationSetEnabled(true);
            _setNotifyEnabledTask = task;
            task.Execute(OnRequestPermission);
        }

        private void OnRequestPermission(ITaskResult<ITask<bool>, bool> res)
        {
            // Stale results are dropped: those arriving after the working phase, and those whose
            // res.task is not the current request, such as one replaced by a second press.
            if (!isWorkingPhase || res.task != _setNotifyEnabledTask) { return; }
            _setNotifyEnabledTask = null;

            // On error an alert is shown and the window stays open for another answer.
            if (res.error != null) { _windowController.ShowErrorAlert(res.error); return; }

            var isOn = res.data;
            Trace($"OnRequestPermission, enabled: {isOn}");
            _settingsController.SetNotifyEnabled(isOn);

            // When permission was refused, isOn is false: the setting is stored as off and the
            // window remains open.
            if (isOn) { Close(); }
        }
	}
}
