/*
 * Brings the plugin's enabled state into line with the player's saved notifyEnabled preference. If
 * the player wants notifications and the system allows them, they are enabled, and if the player
 * does not want them, they are disabled. In both cases a SetEnabled task runs only when the
 * plugin's current state differs. If the player wants them but the system disallows them, the
 * plugin is first disabled when it reports enabled; then the preference is cleared and the
 * enable-notification window is shown. Each asynchronous step finishes in a callback that drops
 * stale results.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public class PushNotificationSetupTask : PushNotificationTask
    {
        private IPushNotificationTaskFactory _taskFactory;
        private ISettingsController _settingsController;
        private IPlayerSettings _playerSettings;
        /// <summary>
        /// Holds the SetEnabled task that is currently running, if there is one. The callbacks
        /// compare the result against it and clear it, and DoInterrupt forwards interruption to it.
        /// </summary>
        private ITask<bool> _pushNotificationSetEnabled;

        public PushNotificationSetupTask([NotNull] ISettingsController settingsController)
        {
            if (settingsController == null)
            {
                throw new ArgumentNullException(nameof(settingsController));
            }

            _settingsController = settingsController;
        }

        public void Setup([NotNull] IPushNotificationTaskFactory taskFactory, [NotNull] IUtNotificationsApi notificationsApi,
            [NotNull] IPlayerSettings playerSettings)
        {
            if (taskFactory == null)
            {
                throw new ArgumentNullException(nameof(taskFactory));
            }

            if (notificationsApi == null)
            {
                throw new ArgumentNullException(nameof(notificationsApi));
            }

            if (playerSettings == null)
            {
                throw new ArgumentNullException(nameof(playerSettings));
            }

            _taskFactory = taskFactory;
            _notificationsApi = notificationsApi;
            _playerSettings = playerSettings;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                if (_playerSettings.notifyEnabled)
                {
                    if (_notificationsApi.NotificationsAllowed())
                    {
                        SetNotificationsEnable(true);
                    }
                    else
                    {
                        // When permission is missing but the plugin reports enabled, the plugin is
                        // disabled first so that its state matches what the system allows. When
                        // the plugin is already disabled, the code goes straight to the window.
                        if (_notificationsApi.NotificationsEnabled())
                        {
                            _pushNotificationSetEnabled = _taskFactory.CreatePushNotificationSetEnabled(
                                _notificationsApi,
                                false,
                                null);
                            // The result goes to OnSetDisableComplete rather than
                            // OnSetNotificationsEnabledComplete, because a successful disable must
                            // continue on to the window.
                            _pushNotificationSetEnabled.Execute(OnSetDisableComplete);
                        }
                        else
                        {
                            DisableSettingsAndShowEnableNotifyWindow();
                        }
                    }
                }
                else
                {
                    SetNotificationsEnable(false);
                }
            }
        }

        protected override void DoInterrupt()
        {
            // Only the tracked SetEnabled task is interrupted. A child window task started through
            // ExecuteChildTask is not referenced here.
            _pushNotificationSetEnabled?.Interrupt();
        }

        protected override void DoManagedDispose()
        {
            _notificationsApi = null;
            _taskFactory = null;
            _playerSettings = null;
            _settingsController = null;
            _pushNotificationSetEnabled = null;
        }

        private void SetNotificationsEnable(bool status)
        {
            // Example: with the preference on, permission allowed and the plugin already enabled,
            // NotificationsEnabled() equals true, so the task succeeds without starting a child
            // task.
            if (_notificationsApi.NotificationsEnabled() != status)
            {
                _pushNotificationSetEnabled = _taskFactory.CreatePushNotificationSetEnabled(
                    _notificationsApi,
                    status,
                    null);
                _pushNotificationSetEnabled.Execute(OnSetNotificationsEnabledComplete);
            }
            else
            {
                Succeed();
            }
        }

        private void OnSetNotificationsEnabledComplete(ITaskResult<ITask<bool>, bool> res)
        {
            // A result that arrives after the working phase has ended, or that comes from a task
            // other than the tracked one, is dropped so that it cannot complete this task.
            if (!isWorkingPhase || ReferenceEquals(res.task, _pushNotificationSetEnabled) == false)
            {
                return;
            }

            // The field is cleared before completing, so a later DoInterrupt does not reach a task
            // that has already finished.
            _pushNotificationSetEnabled = null;

            if (res.error == null)
            {
                Succeed();
                return;
            }

            FailWith(PushNotificationErrorCode.NOTIFICATIONS_SETUP_FAILED, "Change notifications status failed",
                Localization.Generated.Lang.pushNotificationErrorSetupFailedMsg, res.error);
        }

        private void OnSetDisableComplete(ITaskResult<ITask<bool>, bool> res)
        {
            if (!isWorkingPhase || ReferenceEquals(res.task, _pushNotificationSetEnabled) == false)
            {
                return;
            }

            _pushNotificationSetEnabled = null;

            if (res.error == null)
            {
                // The plugin state is read again to confirm the disable took effect before the
                // preference is changed and the window is shown.
                if (!_notificationsApi.NotificationsEnabled())
                {
                    DisableSettingsAndShowEnableNotifyWindow();
                }
                else
                {
                    FailWith(PushNotificationErrorCode.NOTIFICATIONS_SETUP_FAILED,
                        "Disable was complete with success but plugin returns enabled",
                        Localization.Generated.Lang.pushNotificationErrorSetupFailedMsg);
                }

                return;
            }

            FailWith(PushNotificationErrorCode.NOTIFICATIONS_SETUP_FAILED, "Set disable notifications failed",
                Localization.Generated.Lang.pushNotificationErrorSetupFailedMsg, res.error);
        }

        private void DisableSettingsAndShowEnableNotifyWindow()
        {
            // The stored preference is set to false before the window opens, so it reflects that
            // notifications are off at this point.
            _settingsController.SetNotifyEnabled(false);
            ExecuteChildTask(_settingsController.CreateShowEnableNotifyWindowTask(),
                OnShowEnableNotifyWindowComplete);
        }

        /// <summary>
        /// Only the working phase is checked, because the window task is not tracked in a field.
        /// </summary>
        private void OnShowEnableNotifyWindowComplete(ITaskResult<ITask<object>, object> res)
        {
            if (!isWorkingPhase)
            {
                return;
            }

            if (res.error == null)
            {
                Succeed();
                return;
            }

            FailWith(PushNotificationErrorCode.SHOW_ENABLE_NOTIFICATION_WINDOW_FAILED, "Show enable notification window failed",
                Localization.Generated.Lang.pushNotificationErrorSetupFailedMsg, res.error);
        }
    }
}
