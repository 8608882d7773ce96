/*
 * Builds each push-notification task by resolving it from dependency injection, which supplies the
 * constructor dependencies. It then calls the task's Setup with the caller's arguments and returns
 * the task ready to execute. Where both check an argument, this factory throws before resolution,
 * while Setup remains the final check for values, such as negative ids, that only it tests. The
 * setup task receives this factory, so the SetEnabled tasks it creates come from the same place.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public class PushNotificationTaskFactory : FactoryByDependencyInjection, IPushNotificationTaskFactory
    {
        public PushNotificationTaskFactory([NotNull] IDependencyInjection dependencyInjection)
            : base(dependencyInjection)
        {
        }

        /// <summary>
        /// Checks the API and the state handler before resolving. startId and incrementalId default
        /// to 0 and false and reach Setup unchanged.
        /// </summary>
        public ITask<object> CreatePushNotificationInitialize(IUtNotificationsApi notificationsApi,
            IApplicationStateHandler stateHandler, bool willHandleReceivedNotifications, int startId = 0,
            bool incrementalId = false)
        {
            if (notificationsApi == null)
            {
                throw new ArgumentNullException(nameof(notificationsApi));
            }

            if (stateHandler == null)
            {
                throw new ArgumentNullException(nameof(stateHandler));
            }

            var task = Resolve<PushNotificationInitializeTask>();

            task.Setup(notificationsApi, stateHandler, willHandleReceivedNotifications, startId, incrementalId);

            return task;
        }

        public ITask<object> CreatePushNotificationSetup(IUtNotificationsApi notificationsApi,
            IPlayerSettings playerSettings)
        {
            if (notificationsApi == null)
            {
                throw new ArgumentNullException(nameof(notificationsApi));
            }

            if (playerSettings == null)
            {
                throw new ArgumentNullException(nameof(playerSettings));
            }

            // This factory is passed to Setup so that the setup task can create its SetEnabled
            // tasks through it.
            var task = Resolve<PushNotificationSetupTask>();

            task.Setup(this, notificationsApi, playerSettings);

            return task;
        }

        public ITask<object> CreatePushNotificationOfferEnable(IUtNotificationsApi notificationsApi,
            IPlayerSettings playerSettings)
        {
            if (notificationsApi == null)
            {
                throw new ArgumentNullException(nameof(notificationsApi));
            }

            if (playerSettings == null)
            {
                throw new ArgumentNullException(nameof(playerSettings));
            }

            // The settings controller reaches this task through its constructor during resolution,
            // not through Setup.
            var task = Resolve<PushNotificationOfferEnableTask>();

            task.Setup(notificationsApi, playerSettings);

            return task;
        }

        /// <summary>
        /// Title and text are checked here just as Setup checks them. A negative id or seconds
        /// value is left for Setup to reject with ArgumentOutOfRangeException.
        /// </summary>
        public ITask<object> CreatePushNotificationSchedule(IUtNotificationsApi notificationsApi,
            string title, string text, int notificationId, int timeSeconds,
            Dictionary<string, string> userData = null)
        {
            if (notificationsApi == null)
            {
                throw new ArgumentNullException(nameof(notificationsApi));
            }

            if (string.IsNullOrEmpty(title))
            {
                throw new ArgumentNullOrEmptyException(nameof(title), title);
            }

            if (string.IsNullOrEmpty(text))
            {
                throw new ArgumentNullOrEmptyException(nameof(text), text);
            }

            var task = Resolve<PushNotificationScheduleTask>();

            task.Setup(notificationsApi, title, text, notificationId, timeSeconds, userData);

            return task;
        }

        /// <summary>
        /// Only the API is checked here, and any check of notificationId is left to the resolved
        /// task's Setup.
        /// </summary>
        public ITask<object> CreatePushNotificationCancelOne(IUtNotificationsApi notificationsApi,
            int notificationId)
        {
            if (notificationsApi == null)
            {
                throw new ArgumentNullException(nameof(notificationsApi));
            }

            var task = Resolve<PushNotificationCancelOneTask>();

            task.Setup(notificationsApi, notificationId);

            return task;
        }

        public ITask<object> CreatePushNotificationHideOne(IUtNotificationsApi notificationsApi,
            int notificationId)
        {
            if (notificationsApi == null)
            {
                throw new ArgumentNullException(nameof(notificationsApi));
            }

            // A negative notificationId throws from HideOneTask.Setup after the task has already
            // been resolved.
            var task = Resolve<PushNotificationHideOneTask>();

            task.Setup(notificationsApi, notificationId);

            return task;
        }

        /// <summary>
        /// Passes only the API to Setup, since the task takes no other arguments.
        /// </summary>
        public ITask<object> CreatePushNotificationCancelAll(IUtNotificationsApi notificationsApi)
        {
            if (notificationsApi == null)
            {
                throw new ArgumentNullException(nameof(notificationsApi));
            }

            var task = Resolve<PushNotificationCancelAllTask>();

            task.Setup(notificationsApi);

            return task;
        }

        /// <summary>
        /// Like CancelAll, this passes only the API, since the task takes no other arguments.
        /// </summary>
        public ITask<object> CreatePushNotificationHideAll(IUtNotificationsApi notificationsApi)
        {
            if (notificationsApi == null)
            {
                throw new ArgumentNullException(nameof(notificationsApi));
            }

            var task = Resolve<PushNotificationHideAllTask>();

            task.Setup(notificationsApi);

            return task;
        }

        /// <summary>
        /// Returns the typed ITask&lt;bool&gt; so that callers receive the final enabled state.
        /// toggleEnabledCallback may be null, as the setup task passes it.
        /// </summary>
        public ITask<bool> CreatePushNotificationSetEnabled(IUtNotificationsApi notificationsApi, bool enabled,
            Action<bool> toggleEnabledCallback)
        {
            if (notificationsApi == null)
            {
                throw new ArgumentNullException(nameof(notificationsApi));
            }

            var task = Resolve<PushNotificationSetEnabledTask>();

            task.Setup(notificationsApi, enabled, toggleEnabledCallback);

            return task;
        }

        /// <summary>
        /// The resolved task opens the system's notification settings page for this app on Android
        /// and only logs on other platforms.
        /// </summary>
        public ITask<object> CreatePushNotificationSystemSettings(IUtNotificationsApi notificationsApi)
        {
            if (notificationsApi == null)
            {
                throw new ArgumentNullException(nameof(notificationsApi));
            }

            var task = Resolve<PushNotificationSystemSettingsTask>();

            task.Setup(notificationsApi);

            return task;
        }

        /// <summary>
        /// The factory itself holds no resources to release.
        /// </summary>
        protected override void DoManagedDispose()
        {
        }
    }
}
