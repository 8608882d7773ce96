using System.Collections.Generic;
using Zalrelor.UnityCoreLib.Core;
using UTNotifications;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
	/// <summary>
	/// Thin wrapper over the UTNotifications Manager singleton that remembers one handler per
	/// event, so each event has at most one handler subscribed through this wrapper and disposal
	/// can remove them all.
	/// </summary>
	public class UtNotificationsApi : Disposable, IUtNotificationsApi
	{
		#region Fields

		/// <summary>
		/// Each field holds the handler currently subscribed to Manager.Instance through this
		/// wrapper; null means nothing is subscribed for that event.
		/// </summary>
		private Manager.OnInitializedHandler _onInitialized;
		private Manager.OnSendRegistrationIdHandler _onSendRegistrationId;
		private Manager.OnNotificationClickedHandler _onNotificationClicked;
		private Manager.OnNotificationsReceivedHandler _onNotificationsReceived;

		#endregion

		#region Utilty properties

		/// <summary>
		/// Класс инициализирован?
		/// </summary>
		public bool isInitialized { get { return Manager.Instance.Initialized; } }

		#endregion

		#region Events

		public Manager.OnInitializedHandler OnInitialized
		{
			get { return _onInitialized; }
			// Assignment replaces rather than adds: the previous handler is unsubscribed first, so
			// setting the same delegate twice never subscribes it twice.
			set { SetOnInitialized(value); }
		}

		/// <summary>
		/// The other three events are explicit interface members, so they can only be set through
		/// an IUtNotificationsApi reference.
		/// </summary>
		Manager.OnSendRegistrationIdHandler IUtNotificationsApi.OnSendRegistrationId
		{
			get { return _onSendRegistrationId; }
			set { SetOnSendRegistrationId(value); }
		}

		Manager.OnNotificationClickedHandler IUtNotificationsApi.OnNotificationClicked
		{
			get { return _onNotificationClicked; }
			set { SetOnNotificationClicked(value); }
		}

		Manager.OnNotificationsReceivedHandler IUtNotificationsApi.OnNotificationsReceived
		{
			get { return _onNotificationsReceived; }
			set { SetOnNotificationsReceived(value); }
		}
		#endregion

		#region Commands

		/// <summary>
		/// Инициализация
		/// </summary>
		/// <param name="willHandleReceivedNotifications"></param>
		/// <param name="startId"></param>
		/// <param name="incrementalId"></param>
		/// <returns></returns>
		public bool Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false)
		{
			// startId and incrementalId are passed to the library unchanged; this wrapper adds no
			// id bookkeeping of its own.
			return Manager.Instance.Initialize(willHandleReceivedNotifications, startId, incrementalId);
		}

		/// <summary>
		/// Создание уведомления
		/// </summary>
		/// <param name="triggerInSeconds"><c>Second</c>Time until the notification to appear in second</param>
		/// <param name="title">Title that appear on the notification</param>
		/// <param name="text"><c>Test content</c>that appear on the notification</param>
		/// <param name="id"><c>ID</c>Unique ID to define a notification. This number cannot be negative. It is strongly recommended to use the ID starting with zero.</param>
		/// <param name="userData">Optional<c>data</c>that is used to store user data (key, value).</param>
		/// <param name="notificationProfile">Notification profile to be used.</param>
		/// <param name="badgeNumber">Badge icon NUmber, set -1 for no change.</param>
		/// <param name="buttons">Additional Buttons.</param>
		/// <returns></returns>
		public void ScheduleNotification(int triggerInSeconds, string title, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = null, int badgeNumber = -1, ICollection<Button> buttons = null)
		{
			// The id must not be negative; scheduling again with an id that is already in use goes
			// to the library as is, and this wrapper does no duplicate check.
			Manager.Instance.ScheduleNotification(triggerInSeconds, title, text, id, userData, notificationProfile, badgeNumber, buttons);
		}

		/// <summary>
		/// Unlike ScheduleNotification, every argument here is required, so callers must pass null
		/// or -1 explicitly for the optional parts.
		/// </summary>
		public void ScheduleNotificationRepeating(int firstTriggerInSeconds, int intervalSeconds, string title, string text, int id, IDictionary<string, string> userData, string notificationProfile, int badgeNumber, ICollection<Button> buttons)
		{
			Manager.Instance.ScheduleNotificationRepeating(firstTriggerInSeconds, intervalSeconds, title, text, id, userData, notificationProfile, badgeNumber, buttons);
		}

		/// <summary>
		/// Сообщить установлены ли на устройстве локальные уведомления, и включены ли они в приложении
		/// </summary>
		/// <returns></returns>
		public bool NotificationsEnabled()
		{
			return Manager.Instance.NotificationsEnabled();
		}

		/// <summary>
		/// Сообщить установлены ли на устройстве локальные уведомления и разрешены для данного приложения
		/// </summary>
		/// <returns></returns>
		public bool NotificationsAllowed()
		{
			return Manager.Instance.NotificationsAllowed();
		}

		/// <summary>
		/// Отключить\Включить локальные уведомления для данного приложения
		/// </summary>
		public void SetNotificationsEnabled(bool enabled)
		{
			Manager.Instance.SetNotificationsEnabled(enabled);
		}

		/// <summary>
		/// Возвращает включены\отключены ли пуш уведомления
		/// </summary>
		/// <returns></returns>
		public bool PushNotificationsEnabled()
		{
			return Manager.Instance.PushNotificationsEnabled();
		}

		/// <summary>
		/// Включение/отключение пуш нотификаций в приложении
		/// </summary>
		/// <param name="enable">false-отключить, true-включить</param>
		/// <returns></returns>
		public bool SetPushNotificationsEnabled(bool enable)
		{
			return Manager.Instance.SetPushNotificationsEnabled(enable);
		}

		/// <summary>
		/// Удаление запланированного уведомления
		/// </summary>
		/// <param name="id">Id of the notification to be canceled.</param>
		public void CancelNotification(int id)
		{
			Manager.Instance.CancelNotification(id);
		}

		/// <summary>
		/// Спрятать уведомление из панели уведомлений
		/// </summary>
		/// <param name="id">ID of the notification to be hidden.</param>
		public void HideNotification(int id)
		{
			Manager.Instance.HideNotification(id);
		}

		/// <summary>
		/// Удалить все запланированные уведомления
		/// </summary>
		public void CancelAllNotifications()
		{
			Manager.Instance.CancelAllNotifications();
		}

		/// <summary>
		/// Спрятать все уведомления в панели уведомлений
		/// </summary>
		public void HideAllNotifications()
		{
			Manager.Instance.HideAllNotifications();
		}

		/// <summary>
		/// Получить номер Badge
		/// </summary>
		/// <returns></returns>
		public int GetBadge()
		{
			return Manager.Instance.GetBadge();
		}

		/// <summary>
		/// Устанавливает номер Badge
		/// </summary>
		/// <param name="badgeNumber">Badge icon NUmber, set -1 for no change.</param>
		public void SetBadge(int badgeNumber)
		{
			Manager.Instance.SetBadge(badgeNumber);
		}

		/// <summary>
		/// Отписаться от всех событий
		/// </summary>
		public void UnsubscribeHandlers()
		{
			// Only handlers set through this wrapper are removed; subscriptions made on
			// Manager.Instance directly stay in place.
			UnsubscribeOnInitialized();
			UnsubscribeOnRegistrationId();
			UnsubscribeOnNotificationClicked();
			UnsubscribeOnNotificationsReceived();
		}

		#endregion

		#region Dispose

		protected override void DoManagedDispose()
		{
			// Dispose only detaches handlers; scheduled and shown notifications stay as they are.
			UnsubscribeHandlers();
		}

		#endregion

		#region Events

		private void SetOnInitialized(Manager.OnInitializedHandler value)
		{
			// Unsubscribe before subscribing the new value; in the reverse order the new delegate
			// could be removed when it equals the old one.
			UnsubscribeOnInitialized();
			// Assigning null subscribes nothing and clears the stored field, which leaves the
			// event unsubscribed.
			Manager.Instance.OnInitialized += value;
			_onInitialized = value;
		}

		private void SetOnSendRegistrationId(Manager.OnSendRegistrationIdHandler value)
		{
			UnsubscribeOnRegistrationId();
			Manager.Instance.OnSendRegistrationId += value;
			_onSendRegistrationId = value;
		}

		private void SetOnNotificationClicked(Manager.OnNotificationClickedHandler value)
		{
			UnsubscribeOnNotificationClicked();
			Manager.Instance.OnNotificationClicked += value;
			_onNotificationClicked = value;
		}

		private void SetOnNotificationsReceived(Manager.OnNotificationsReceivedHandler value)
		{
			UnsubscribeOnNotificationsReceived();
			Manager.Instance.OnNotificationsReceived += value;
			_onNotificationsReceived = value;
		}

		private void UnsubscribeOnInitialized()
		{
			// The stored field is not cleared here, so a second unsubscribe call removes the same
			// delegate again.
			if (_onInitialized != null)
				Manager.Instance.OnInitialized -= _onInitialized;
		}

		private void UnsubscribeOnRegistrationId()
		{
			if (_onSendRegistrationId != null)
				Manager.Instance.OnSendRegistrationId -= _onSendRegistrationId;
		}

		private void UnsubscribeOnNotificationClicked()
		{
			if (_onNotificationClicked != null)
				Manager.Instance.OnNotificationClicked -= _onNotificationClicked;
		}

		private void UnsubscribeOnNotificationsReceived()
		{
			if (_onNotificationsReceived != null)
				Manager.Instance.OnNotificationsReceived -= _onNotificationsReceived;
		}

		#endregion
	}
}
