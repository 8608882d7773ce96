/*
 * Shows the settings window and routes its button presses to the settings, push-notification and
 * account-login controllers. Setup stores the options and settings objects and hands over the
 * window, and the prepare task it supplies loads community icons. DoSetupWindow fails the task
 * when login info is missing or the settings tab is absent. Turning notifications on goes straight
 * to the push controller, or opens the enable prompt as a child task when notifications are not
 * yet allowed. Login and logout run as tracked tasks that disable their button until they finish.
 * DoInterrupt cancels them, and OnComplete unhooks every button callback and re-enables the
 * button.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Facebook;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.View.UI.Window.Settings;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Facebook;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.PushNotification;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using Zalrelor.Sherlock.Game.Model.Settings;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.UnityCoreLib.Core.Result;

namespace Zalrelor.Sherlock.Game.Controller.Settings
{
	public class ShowSettingsWindowTask : ShowWindowTask<IUISettingsWindow> {
        private ISettingsController 		  _settingsController;
        private IFacebookController 		  _facebookController;
        private IPushNotificationController   _pushNotificationController;
        private IApplicationManager 	  	  _applicationManager;
        /// <summary>
        /// _localSettings, _options, _playerSettings and _fbErrorHandler are set in Setup, not in
        /// the constructor, so they stay null until Setup runs.
        /// </summary>
        private ILocalSettings                _localSettings;
        private IOptions                      _options;
        private ISettingsTaskFactory          _taskFactory;
        private IPlayerSettings               _playerSettings;
        private IErrorHandler                 _fbErrorHandler;

        /// <summary>
        /// Each holds the running login or logout task, or null; a non-null value blocks further
        /// presses and identifies which result to accept.
        /// </summary>
        private ITask<object> _fbLoginTask;
        private ITask<object> _fbLogoutTask;

        /// <summary>
        /// The window, audio and animation dependencies go to ShowWindowTask; the remaining five
        /// are checked for null and stored.
        /// </summary>
        public ShowSettingsWindowTask(
			[NotNull] IWindowController                 windowController,
			[NotNull] IAudioController                  audioController,
            [NotNull] ISettingsController               settingsController,
			[NotNull] IFacebookController               facebookController,
            [NotNull] IPushNotificationController       pushNotificationController,
			[NotNull] IApplicationManager 			    applicationManager,
			[NotNull] IUIAnimationFactory		        uiAnimationFactory,
            [NotNull] ISettingsTaskFactory              taskFactory) : base(windowController,
                                                                   audioController,
                                                                   uiAnimationFactory)
		{
            if (settingsController == null) { throw new ArgumentNullException(nameof(settingsController)); }
            if (facebookController == null) { throw new ArgumentNullException(nameof(facebookController)); }
            if (pushNotificationController == null) { throw new ArgumentNullException(nameof(pushNotificationController)); }
            if (applicationManager == null) { throw new ArgumentNullException(nameof(applicationManager)); }
            if (taskFactory == null) { throw new ArgumentNullException(nameof(taskFactory)); }

			_settingsController         = settingsController;
			_facebookController         = facebookController;
			_pushNotificationController = pushNotificationController;
			_applicationManager         = applicationManager;
            _taskFactory                = taskFactory;
		}

        protected override string 	   errorDomain        { get { return SettingsErrorCode.domain; } }
        protected override LogSection  defaultLogSection  { get { return LogSection.Settings; } }

        /// <summary>
        /// The factory checks window before calling. The other four arguments are checked here, and
        /// SetupComplete is called last, after the fields are stored.
        /// </summary>
        public void Setup([NotNull] IUISettingsWindow      window,
                          [NotNull] IOptions               options,
                          [NotNull] IPlayerSettings        playerSettings,
                          [NotNull] ILocalSettings         localSettings,
                          [NotNull] IErrorHandler          fbErrorHandler)
        {
            if (playerSettings == null) { throw new ArgumentNullException(nameof(playerSettings)); }
            if (fbErrorHandler == null) { throw new ArgumentNullException(nameof(fbErrorHandler)); }
            if (options == null) { throw new ArgumentNullException(nameof(options)); }
            if (localSettings == null) { throw new ArgumentNullException(nameof(localSettings)); }

            _playerSettings               = playerSettings;
            _localSettings                = localSettings;
            _options                      = options;
            _fbErrorHandler                  = fbErrorHandler;

            SetupComplete(window);
        }

        /// <summary>
        /// Supplies the community icon load from the factory as this window's preparation task.
        /// </summary>
        protected override ITask<object> CreatePrepareTask()
        {
            return _taskFactory.CreateLoadCommunityIcons();
        }

        protected override void DoSetupWindow()
        {
            var fbInfo = _facebookController.info;

            // fbInfo is passed to _window.Setup, so a null value fails the task before the window
            // is touched.
            if (fbInfo == null)
            {
                FailByDataNotLoadedWindow("Facebook info is null");
                return;
            }

            _window.Setup(_options, _localSettings, _playerSettings,
                            fbInfo, _applicationManager.version);

            _window.openCommunityContext = _settingsController;

            var settingsTab = _window.settingsTabDisplay;

            // The button handlers attach to the settings tab; if the tab is missing, no callbacks
            // are attached and the task fails as a corrupted window.
            if (settingsTab != null)
            {
                settingsTab.notifyButtonDisplay.AddTriggerCallback(OnNotifyButtonClick);
                settingsTab.fbButtonDisplay.AddTriggerCallback(OnFbButtonClick);
                settingsTab.musicButtonDisplay.AddTriggerCallback(OnMusicButtonClick);
                settingsTab.soundButtonDisplay.AddTriggerCallback(OnSoundButtonClick);
                settingsTab.markButtonDisplay.AddTriggerCallback(OnMarkButtonClick);
                settingsTab.supportButtonDisplay.AddTriggerCallback(OnSupportButtonClick);
            }
            else
            {
                FailByCorruptedWindow($"Settings tab is not defined in {_window}");
            }
        }

        protected override void DoInterrupt()
        {
            // Running login and logout tasks are interrupted and their fields cleared, so a late
            // completion callback compares against null and returns.
            base.DoInterrupt();

            if (_fbLoginTask != null)
            {
                _fbLoginTask.Interrupt();
                _fbLoginTask = null;
            }

            if (_fbLogoutTask != null)
            {
                _fbLogoutTask.Interrupt();
                _fbLogoutTask = null;
            }
        }

        protected override void OnComplete()
        {
            base.OnComplete();

            // The null-conditional read and the tab check let completion run when there is no
            // window or tab.
            var settingsTab = _window?.settingsTabDisplay;
            if (settingsTab != null)
            {
                settingsTab.notifyButtonDisplay.RemoveTriggerCallback(OnNotifyButtonClick);
                settingsTab.fbButtonDisplay.RemoveTriggerCallback(OnFbButtonClick);
                settingsTab.musicButtonDisplay.RemoveTriggerCallback(OnMusicButtonClick);
                settingsTab.soundButtonDisplay.RemoveTriggerCallback(OnSoundButtonClick);
                settingsTab.markButtonDisplay.RemoveTriggerCallback(OnMarkButtonClick);
                settingsTab.supportButtonDisplay.RemoveTriggerCallback(OnSupportButtonClick);

                // Re-enables the login button, which a login or logout still running at completion
                // would have left disabled.
                SetFbBtnEnabled(true);
            }
        }

        protected override void DoManagedDispose()
        {
            _facebookController = null;
            _settingsController = null;
            _pushNotificationController = null;
            _applicationManager = null;
            _localSettings = null;
            _options = null;
            _playerSettings = null;
            _fbErrorHandler = null;
            _taskFactory = null;
            _fbLoginTask = null;
            _fbLogoutTask = null;
        }

        private void OnNotifyButtonClick(ITrigger trigger)
        {
            var notifyButton = _window.settingsTabDisplay.notifyButtonDisplay;
            // Works out the state the toggle is moving to. An auto-switching button already shows
            // the new state in isOn; otherwise the new state is the opposite of isOn. Example:
            // isOn false on a non-auto button gives toggleState true.
            bool toggleState = notifyButton.isOn;
            if (!notifyButton.isAutoSwitch) { toggleState = !toggleState; }

            // Nothing happens when the player setting already matches. Turning on goes through the
            // permission check; turning off goes straight to SetNotifyEnabled(false).
            if (_playerSettings.notifyEnabled != toggleState)
            {
                if (toggleState)
                {
                    CheckIfPushNotificationsEnabled();
                }
                else
                {
                    SetNotifyEnabled(false);
                }
            }
        }

        private void SetNotifyEnabled(bool value)
        {
            // When the push controller's state differs from value, it is changed through a task
            // whose completion stores the resulting state; when they already agree, only the
            // setting is stored.
            if (_pushNotificationController.IsNotificationsOn() != value)
            {
                var task = _pushNotificationController.CreatePushNotificationSetEnabled(value);
                task.AddOnCompleteCallback(OnSetPushNotificationsEnableComplete);
                task.Execute();
            }
            else
            {
                _settingsController.SetNotifyEnabled(value);
            }
        }

        private void SetFbBtnEnabled(bool value)
        {
            // The tab may be absent, so the button lookup is null-conditional and a missing button
            // is skipped.
            var fbBtn = _window.settingsTabDisplay?.fbButtonDisplay;
            if (fbBtn != null) { fbBtn.interactable = value; }
        }

        private void OnFbButtonClick(ITrigger trigger)
        {
            var fbInfo = _facebookController.info;

            // Only one login or logout runs at a time: presses while info is missing or a task is
            // running are only logged.
            if (fbInfo == null) { ULog.Warn("Facebook info is null"); return; }
            if (_fbLoginTask != null) { ULog.Warn("Facebook login in progress."); return; };
            if (_fbLogoutTask != null) { ULog.Warn("Facebook logout in progress."); return; };

            // A null userUid starts a login, otherwise a logout. In both cases the button stays
            // disabled until the matching completion callback.
            if (fbInfo.userUid == null)
            {
                _fbLoginTask = _facebookController.CreateLogIn();
                SetFbBtnEnabled(false);
                _fbLoginTask.Execute(OnFbLoginComplete);
            }
            else
            {
                _fbLogoutTask = _facebookController.CreateLogOut();
                SetFbBtnEnabled(false);
                _fbLogoutTask.Execute(OnFbLogoutComplete);
            }
        }

        private void OnSupportButtonClick(ITrigger trigger)
        {
            _settingsController.OpenSupport();
        }

        private void OnMarkButtonClick(ITrigger trigger)
        {
            _settingsController.OpenMark();
        }

        private void OnSoundButtonClick(ITrigger trigger)
        {
            // Toggles relative to the stored local value: isSoundEnabled true sends false.
            _settingsController.SetSoundEnabled(!_localSettings.isSoundEnabled);
        }

        private void OnMusicButtonClick(ITrigger trigger)
        {
            _settingsController.SetMusicEnabled(!_localSettings.isMusicEnabled);
        }

        private void OnFbLoginComplete(ITaskResult<ITask<object>, object> res)
        {
            // Ignores results that arrive after the working phase, or that come from a task no
            // longer current, such as one cleared by DoInterrupt.
            if (!isWorkingPhase || _fbLoginTask != res.task) { return; }

            // Errors go to _fbErrorHandler. The button is re-enabled and the field cleared in both
            // outcomes, so another press is possible.
            if (res.error != null)
            {
                _fbErrorHandler.HandleError(res.error);
            }
            SetFbBtnEnabled(true);

            _fbLoginTask = null;
        }

        private void OnFbLogoutComplete(ITaskResult<ITask<object>, object> res)
        {
            if (!isWorkingPhase || _fbLogoutTask != res.task) { return; }

            // Handled the same way as login: the error goes to the handler, then the button and
            // the field are reset.
            if (res.error != null)
            {
                _fbErrorHandler.HandleError(res.error);
            }

            SetFbBtnEnabled(true);

            _fbLogoutTask = null;
        }

        private void OnSetPushNotificationsEnableComplete(ITaskResult<ITask<bool>, bool> res)
        {
            if (!isWorkingPhase) { return; }

            if (res.error != null) { Succeed(res); return; }

            // The state is read back from the push controller rather than taken from res.data, so
            // the stored setting matches what the controller reports.
            var isOn = _pushNotificationController.IsNotificationsOn();
            _settingsController.SetNotifyEnabled(isOn);
        }

        private void CheckIfPushNotificationsEnabled()
        {
            // When notifications are not allowed, the enable prompt from the settings controller
            // runs as a child task instead of enabling directly.
            var isAllowed = _pushNotificationController.IsNotificationsAllowed();

            if (!isAllowed)
            {
                ExecuteChildTask(_settingsController.CreateShowEnableNotifyWindowTask());
            }
            else
            {
                SetNotifyEnabled(true);
            }
        }
	}
}
