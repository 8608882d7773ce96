/*
 * Exposes notification operations typed with the UTNotifications Manager delegate types and its
 * Button class. Callers can assign UTNotifications callbacks straight to the four handler
 * properties. Beyond those it covers initialization, one-shot and repeating scheduling, enable
 * flags, cancel and hide, and badges.
 */
using System;
using System.Collections.Generic;

using UTNotifications;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public interface IUtNotificationsApi : IDisposable
    {
        bool isInitialized { get; }
        Manager.OnInitializedHandler OnInitialized { get; set; }
        Manager.OnSendRegistrationIdHandler OnSendRegistrationId { get; set; }
        Manager.OnNotificationClickedHandler OnNotificationClicked { get; set; }
        Manager.OnNotificationsReceivedHandler OnNotificationsReceived { get; set; }

        /// <summary>
        /// Returns a bool; startId and incrementalId default to 0 and false.
        /// </summary>
        bool Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false);

        /// <summary>
        /// badgeNumber defaults to -1, and userData, notificationProfile and buttons default to
        /// null.
        /// </summary>
        void ScheduleNotification(int triggerInSeconds, string title, string text, int id,
            IDictionary<string, string> userData = null,
            string notificationProfile = null, int badgeNumber = -1, ICollection<Button> buttons = null);

        /// <summary>
        /// Unlike ScheduleNotification, every argument here is required.
        /// </summary>
        void ScheduleNotificationRepeating(int firstTriggerInSeconds, int intervalSeconds, string title, string text,
            int id, IDictionary<string, string> userData, string notificationProfile, int badgeNumber,
            ICollection<Button> buttons);

        /// <summary>
        /// Local and push enablement are separate pairs, and only SetPushNotificationsEnabled
        /// returns a bool.
        /// </summary>
        bool NotificationsEnabled();
        bool NotificationsAllowed();
        void SetNotificationsEnabled(bool enabled);
        bool PushNotificationsEnabled();
        bool SetPushNotificationsEnabled(bool enable);
        void CancelNotification(int id);
        void HideNotification(int id);
        void CancelAllNotifications();
        void HideAllNotifications();
        /// <summary>
        /// GetBadge and SetBadge read and write an integer badge number.
        /// </summary>
        int GetBadge();
        void SetBadge(int badgeNumber);
        void UnsubscribeHandlers();
    }
}
