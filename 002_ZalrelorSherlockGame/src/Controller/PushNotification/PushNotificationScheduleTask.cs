/*
 * Schedules a single notification through the shared API. Setup checks and stores the title, text,
 * id, time in seconds and optional user data, then marks setup complete. DoExecute runs four
 * checks in order: setup done, plugin initialized, notifications enabled and notifications
 * allowed. The && chain stops at the first check that fails, so only one failure is reported. When
 * all four pass, ScheduleNotification receives the stored values and the task succeeds.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public class PushNotificationScheduleTask : PushNotificationTask
    {
        private int _notificationId;
        private int _timeSeconds;
        private string _title;
        private string _text;
        private Dictionary<string, string> _userData;

        public void Setup([NotNull] IUtNotificationsApi notificationsApi, [NotNull, NotEmpty] string title,
            [NotNull, NotEmpty] string text, int notificationId, int timeSeconds,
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

            // Zero is accepted for both notificationId and timeSeconds, and only negative values
            // throw.
            if (notificationId < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(notificationId));
            }

            if (timeSeconds < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(timeSeconds));
            }

            _notificationsApi = notificationsApi;
            _notificationId = notificationId;
            _timeSeconds = timeSeconds;
            _title = title;
            _text = text;
            // userData may stay null and is passed to the plugin as it is.
            _userData = userData;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            // Example: if the plugin is initialized but notifications are disabled, the chain
            // fails with NOTIFICATIONS_DISABLED and never calls CheckIsAllowedOrFail.
            if (CheckIsSetupCompletedOrFail() && CheckIsInitializedOrFail()
                && CheckIsEnabledOrFail() && CheckIsAllowedOrFail())
            {
                _notificationsApi.ScheduleNotification(_timeSeconds, _title, _text, _notificationId, _userData);

                Succeed();
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _notificationsApi = null;
            _timeSeconds = 0;
            _title = null;
            _text = null;
            _notificationId = 0;
            _userData = null;
        }
    }
}
