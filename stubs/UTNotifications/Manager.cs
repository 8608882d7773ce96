// Stand-in for UTNotifications (local and push notifications of the device, not rebuilt): the
// scheduled notifications are kept in memory, nothing is shown, and no push provider is there.
using System.Collections.Generic;
using System.Linq;

namespace UTNotifications
{
    /// <summary>A button of a notification.</summary>
    public class Button
    {
        public string title;
        public IDictionary<string, string> userData;
    }

    /// <summary>A notification as the device received it, or as it is scheduled here.</summary>
    public class ReceivedNotification
    {
        public ReceivedNotification(string title, string text, int id, IDictionary<string, string> userData,
            string notificationProfile, int badgeNumber)
        {
            this.title = title;
            this.text = text;
            this.id = id;
            this.userData = userData;
            this.notificationProfile = notificationProfile;
            this.badgeNumber = badgeNumber;
        }

        public readonly string title;
        public readonly string text;
        public readonly int id;
        public readonly IDictionary<string, string> userData;
        public readonly string notificationProfile;
        public readonly int badgeNumber;

        public override string ToString() => $"ReceivedNotification{{id={id}, title={title}, text={text}}}";
    }

    /// <summary>A notification waiting to be shown; a repeating one has an interval above zero.</summary>
    public class ScheduledNotification
    {
        public ScheduledNotification(ReceivedNotification notification, int triggerInSeconds, int intervalSeconds)
        {
            this.notification = notification;
            this.triggerInSeconds = triggerInSeconds;
            this.intervalSeconds = intervalSeconds;
        }

        public readonly ReceivedNotification notification;
        public readonly int triggerInSeconds;
        public readonly int intervalSeconds;
    }

    public class Manager
    {
        public delegate void OnInitializedHandler();

        public delegate void OnSendRegistrationIdHandler(string providerName, string registrationId);

        public delegate void OnNotificationClickedHandler(ReceivedNotification notification);

        public delegate void OnNotificationsReceivedHandler(IList<ReceivedNotification> receivedNotifications);

        private static Manager _instance;

        private readonly Dictionary<int, ScheduledNotification> _scheduled = new Dictionary<int, ScheduledNotification>();
        private bool _notificationsEnabled = true;
        private int _badge;

        public static Manager Instance => _instance ?? (_instance = new Manager());

        public event OnInitializedHandler OnInitialized;

        /// <summary>Never raised: no push provider registers here.</summary>
        public event OnSendRegistrationIdHandler OnSendRegistrationId;

        /// <summary>Never raised: nothing is shown, so nothing is clicked.</summary>
        public event OnNotificationClickedHandler OnNotificationClicked;

        /// <summary>Never raised: nothing is shown.</summary>
        public event OnNotificationsReceivedHandler OnNotificationsReceived;

        public bool Initialized { get; private set; }

        /// <summary>The notifications scheduled and not cancelled, by id.</summary>
        public IReadOnlyDictionary<int, ScheduledNotification> scheduledNotifications => _scheduled;

        public bool Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false)
        {
            Initialized = true;
            OnInitialized?.Invoke();
            return true;
        }

        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id,
            IDictionary<string, string> userData = null, string notificationProfile = null, int badgeNumber = -1,
            ICollection<Button> buttons = null)
        {
            ScheduleNotificationRepeating(triggerInSeconds, 0, title, text, id, userData, notificationProfile,
                badgeNumber, buttons);
        }

        /// <summary>A notification scheduled with an id in use replaces the earlier one.</summary>
        public void ScheduleNotificationRepeating(int firstTriggerInSeconds, int intervalSeconds, string title,
            string text, int id, IDictionary<string, string> userData = null, string notificationProfile = null,
            int badgeNumber = -1, ICollection<Button> buttons = null)
        {
            var notification = new ReceivedNotification(title, text, id, userData, notificationProfile, badgeNumber);
            _scheduled[id] = new ScheduledNotification(notification, firstTriggerInSeconds, intervalSeconds);
        }

        public bool NotificationsEnabled() => _notificationsEnabled;

        public bool NotificationsAllowed() => true;

        /// <summary>Disabling drops the scheduled notifications, as the device would.</summary>
        public void SetNotificationsEnabled(bool enabled)
        {
            _notificationsEnabled = enabled;
            if (!enabled) _scheduled.Clear();
        }

        /// <summary>No push provider is there, so push notifications are never enabled.</summary>
        public bool PushNotificationsEnabled() => false;

        public bool SetPushNotificationsEnabled(bool enable) => false;

        public void CancelNotification(int id)
        {
            _scheduled.Remove(id);
        }

        public void CancelAllNotifications()
        {
            _scheduled.Clear();
        }

        /// <summary>Nothing is shown, so there is nothing to hide.</summary>
        public void HideNotification(int id)
        {
        }

        public void HideAllNotifications()
        {
        }

        public int GetBadge() => _badge;

        /// <summary>-1 leaves the badge as it is.</summary>
        public void SetBadge(int badgeNumber)
        {
            if (badgeNumber >= 0) _badge = badgeNumber;
        }
    }
}
