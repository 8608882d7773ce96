/*
 * Turns notifications on or off through the plugin and returns the resulting state as a bool. When
 * it must enable them but the system denies permission, it registers itself as an application
 * state handler and opens the system settings page as a child task. When the app comes back to the
 * foreground, it unregisters, checks permission again and completes. The result is the requested
 * value, except that it becomes false if permission is still missing on return. OnComplete also
 * removes the handler, so the registration does not last beyond the task.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public class PushNotificationSetEnabledTask : PushNotificationTask<bool>, IApplicationStateHandler
    {
        private bool _enabled;
        private IApplicationStateManager _stateManager;
        private IPushNotificationController _pushNotificationController;
        private Action<bool> _toggleEnabledCallback;

        public PushNotificationSetEnabledTask([NotNull] IPushNotificationController pushNotificationController,
            [NotNull] IApplicationStateManager stateManager, [NotNull] ICoroutineRunner coroutineRunner)
        {
            if (pushNotificationController == null)
            {
                throw new ArgumentNullException(nameof(pushNotificationController));
            }

            if (stateManager == null)
            {
                throw new ArgumentNullException(nameof(stateManager));
            }

            if (coroutineRunner == null)
            {
                throw new ArgumentNullException(nameof(coroutineRunner));
            }

            _pushNotificationController = pushNotificationController;
            _stateManager = stateManager;
        }

        public void Setup([NotNull] IUtNotificationsApi notificationsApi, bool enabled,
            Action<bool> toggleEnabledCallback = null)
        {
            if (notificationsApi == null)
            {
                throw new ArgumentNullException(nameof(notificationsApi));
            }

            _notificationsApi = notificationsApi;
            _enabled = enabled;
            _toggleEnabledCallback = toggleEnabledCallback;

            SetupComplete();
        }

        public void OnApplicationBackground()
        {
        }

        public void OnApplicationForeground()
        {
            Trace("OnApplicationForeground");
            // Removing the handler first means this foreground event is the only one handled after
            // the settings page was opened.
            _stateManager.RemoveStateHandler(this);
            CheckPermissionAndComplete();
        }

        protected override string errorDomain => PushNotificationErrorCode.domain;

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                SetupNotify();
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void OnComplete()
        {
            // The ?. tolerates _stateManager having already been cleared by DoManagedDispose.
            _stateManager?.RemoveStateHandler(this);
        }

        protected override void DoManagedDispose()
        {
            _pushNotificationController = null;
            _notificationsApi = null;
            _stateManager = null;
            _enabled = false;
        }

        private void SetupNotify()
        {
            // Disabling, or enabling when permission is already granted, skips the settings page.
            // Example: with _enabled false, the plugin is set to false, the callback gets false,
            // and Succeed(false) runs.
            if (_enabled && !_notificationsApi.NotificationsAllowed())
            {
                // The handler is added before the settings page opens so that the foreground event
                // on return is not missed.
                _stateManager.AddStateHandler(this);
                OpenSettings();
                return;
            }

            _notificationsApi.SetNotificationsEnabled(_enabled);
            _toggleEnabledCallback?.Invoke(_enabled);

            Succeed(_enabled);
        }

        private void OpenSettings()
        {
            // No completion callback is passed here, so the child's result is not used. Completion
            // comes from OnApplicationForeground instead.
            ExecuteChildTask(_pushNotificationController.CreatePushNotificationSystemSettings());
        }

        private void CheckPermissionAndComplete()
        {
            // Example: if the request was to enable and the player returns from settings without
            // granting permission, res becomes false and neither the plugin's enabled flag nor the
            // callback is touched.
            var res = _enabled;

            if (_notificationsApi.NotificationsAllowed())
            {
                _notificationsApi.SetNotificationsEnabled(_enabled);
                _toggleEnabledCallback?.Invoke(_enabled);
            }
            else
            {
                res = false;
            }

            Succeed(res);
        }
    }
}
