/*
 * Keeps push notifications in line with the player's setting and the system permission, working
 * through a UTNotifications API object created in Setup. A schedule request goes straight to the
 * plugin as a task when the player's notifyEnabled setting, the system permission and the plugin's
 * enabled flag all hold; otherwise it is kept in a dictionary keyed by id with an absolute show
 * time, and handed to the plugin once notifications are switched on. Returning-player
 * notifications are rebuilt from the options tables when the plugin reports initialization or the
 * application run type becomes known, then again on investigation events and whenever a self
 * re-arming count-down timer ends. On foreground the controller drops expired stored entries and,
 * if the player wants notifications but the system forbids them, switches the setting off and
 * opens the enable window. Setup must run first, since the public members call
 * CheckIsSetupCompleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Model.Application;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using Zalrelor.Sherlock.Game.Model.PushNotification;
using Zalrelor.Sherlock.Game.Model.ReturningNotification;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UTNotifications;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
	/// <summary>
	/// Контроллер управления пуш-уведомлениями.
	/// </summary>
	public class PushNotificationController : Controller, IPushNotificationController, IApplicationStateHandler
	{
		private const string PUSH_NOTIFICATION_SERVICE_APPLE = "APNS";
		private const string PUSH_NOTIFICATION_SERVICE_FIREBASE = "FCM";
		private const string PUSH_NOTIFICATION_SERVICE_AMAZON = "ADM";
		private const string PUSH_NOTIFICATION_SERVICE_WINDOWS = "WNS";

		private IApplication _application;
		private IInvestigationController _investigationController;
		private IOptionsController _optionsController;
		private ITimerFactory _timerFactory;
		private IPlayerController _playerController;
		private ISettingsController _settingsController;
		private IApplicationStateManager _stateManager;
		private IPushNotificationModelFactory _modelFactory;
		private IPushNotificationTaskFactory _taskFactory;
		
		[DisposeMode(DisposeModeType.Required)]
		private IUtNotificationsApi _notificationsApi;
		/// <summary>
		/// Notifications that could not be handed to the plugin while notifications were off, keyed
		/// by id; null until AddStoredNotification first creates it, and set back to null on
		/// disposal.
		/// </summary>
		private IDictionary<int, IPushNotification> _storedNotifications;
		private ITimeManager _timeManager;
		private ICommonTaskFactory _commonTaskFactory;
		/// <summary>
		/// Set by the first OnNotificationInitialized call, so later calls do not run
		/// SetupReturningNotifications again.
		/// </summary>
		private bool _isNotificationInitialized;
		
		/// <summary>
		/// Count-down timer whose completion reruns UpdateReturningNotifications; each update
		/// replaces it with a new one.
		/// </summary>
		private Model.Timer.ITimer _notifyTimer;
		/// <summary>
		/// Player watched through OnPlayerLoaded; both that handler and disposal detach the handler
		/// and clear this field.
		/// </summary>
		private IPlayer _loadingPlayer;
		
		protected override LogSection defaultLogSection => LogSection.Push;

		public void Setup([NotNull] IOptionsController optionsController,
			[NotNull] IInvestigationController investigationController,
			[NotNull] IPlayerController playerController, [NotNull] ISettingsController settingsController,
			[NotNull] IApplicationStateManager stateManager, [NotNull] ITimerFactory timerFactory,
			[NotNull] IPushNotificationModelFactory modelFactory,
			[NotNull] IPushNotificationTaskFactory taskFactory, [NotNull] IPushNotificationApiFactory notificationApiFactory,
			[NotNull] ICommonTaskFactory commonTaskFactory, [NotNull] ITimeManager timeManager, [NotNull] IApplication application)
		{
			// The factory is only used here to build the API object and is not stored, so it gets
			// its own check instead of a null-coalescing assignment.
			if (notificationApiFactory == null) throw new ArgumentNullException(nameof(notificationApiFactory));

			_investigationController = investigationController ?? throw new ArgumentNullException(nameof(investigationController));
			_optionsController = optionsController ?? throw new ArgumentNullException(nameof(optionsController));
			_timerFactory = timerFactory ?? throw new ArgumentNullException(nameof(timerFactory));
			_playerController = playerController ?? throw new ArgumentNullException(nameof(playerController));
			_settingsController = settingsController ?? throw new ArgumentNullException(nameof(settingsController));
			_stateManager = stateManager ?? throw new ArgumentNullException(nameof(stateManager));
			_modelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
			_taskFactory = taskFactory ?? throw new ArgumentNullException(nameof(taskFactory));
			_commonTaskFactory = commonTaskFactory ?? throw new ArgumentNullException(nameof(commonTaskFactory));
			_timeManager = timeManager ?? throw new ArgumentNullException(nameof(timeManager));
			_application = application ?? throw new ArgumentNullException(nameof(application));

			// The API exists before its callbacks are assigned and before SetupComplete, so no
			// member that checks setup can reach a null API.
			_notificationsApi = notificationApiFactory.CreateUtNotificationsApi();

			SubscribeToUtNotificationsEvents();

			SetupComplete();
		}

		public bool IsNotificationsOn()
		{
			CheckIsSetupCompleted();

			return _notificationsApi.NotificationsEnabled();
		}

		public bool IsNotificationsAllowed()
		{
			CheckIsSetupCompleted();

			return _notificationsApi.NotificationsAllowed();
		}

		/// <summary>
		/// Turns the localized texts into strings; an empty result is logged and the request
		/// dropped, where the string overload would throw.
		/// </summary>
		public void ScheduleNotificationIfEnabled(int notificationId, [NotNull] ILocalizedString title, [NotNull] ILocalizedString text,
			int timeSeconds, Dictionary<string, string> userData = null)
		{
			if (title == null) throw new ArgumentNullException(nameof(title));
			if (text == null) throw new ArgumentNullException(nameof(text));

			var titleStr = title.ToString();
			var textStr = text.ToString();

			if (string.IsNullOrEmpty(textStr) || string.IsNullOrEmpty(titleStr))
			{
				ULog.Error($"Can't schedule notification #{notificationId} - empty text <{textStr}> or title <{titleStr}>");
				return;
			}

			ScheduleNotificationIfEnabled(notificationId, titleStr, textStr, timeSeconds, userData);
		}

		public void ScheduleNotificationIfEnabled(int notificationId, string title, string text, int timeSeconds, Dictionary<string, string> userData = null)
		{
			if (string.IsNullOrEmpty(title))
			{
				throw new ArgumentNullOrEmptyException(nameof(title), title);
			}

			if (string.IsNullOrEmpty(text))
			{
				throw new ArgumentNullOrEmptyException(nameof(text), text);
			}

			// Zero is a valid delay, and so is id zero; only negative values are rejected.
			if (notificationId < 0)
			{
				throw new ArgumentOutOfRangeException(nameof(notificationId));
			}

			if (timeSeconds < 0)
			{
				throw new ArgumentOutOfRangeException(nameof(timeSeconds), timeSeconds,
					"Time should be greater than 0.");
			}

			Trace($"Create schedule <{notificationId}> with time seconds <{timeSeconds}> - title <{title}>, text <{text}>");

			// No current player, or no settings, sends the request to storage just like a player
			// who turned notifications off.
			var settings = _playerController.current?.settings;
			if (settings != null && settings.notifyEnabled && IsNotificationsAllowed() && IsNotificationsOn())
			{
				var createTask = CreatePushNotificationSchedule(title, text, notificationId, timeSeconds, userData);

				ExecuteTask(createTask);
				return;
			}

			// Stored entries keep an absolute show time: with current time 12:00 and timeSeconds
			// 3600 the entry is due at 13:00, and ScheduleStoredNotifications later turns that
			// back into the seconds still remaining.
			var date = _timeManager.currentTime.AddSeconds(timeSeconds);
			var notify = _modelFactory.CreatePushNotification(notificationId, title, text, date, userData);

			AddStoredNotification(notify);
		}

		public void CancelScheduledNotification(int notificationId)
		{
			//если есть сохраненное уведомление - удаляем. Если такого не было - удаем уже выполненное
			if (!CheckIfNotificationStoredAndRemove(notificationId) && _notificationsApi.isInitialized)
			{
				Trace($"Cancel {notificationId}");

				var cancelTask = CreatePushNotificationCancelOne(notificationId);
				ExecuteTask(cancelTask);
			}
		}

		/// <summary>
		/// Each Create method checks setup and passes this controller's API to the task factory;
		/// the task is returned without being run, so the caller executes it.
		/// </summary>
		public ITask<object> CreatePushNotificationInitialize(bool willHandleReceivedNotifications, int startId = 0,
			bool incrementalId = false)
		{
			CheckIsSetupCompleted();

			return _taskFactory.CreatePushNotificationInitialize(_notificationsApi, this,
				willHandleReceivedNotifications, startId, incrementalId);
		}

		public ITask<object> CreatePushNotificationSetup(IPlayerSettings playerSettings)
		{
			CheckIsSetupCompleted();

			return _taskFactory.CreatePushNotificationSetup(_notificationsApi, playerSettings);
		}

		public ITask<object> CreatePushNotificationOfferEnable(IPlayerSettings playerSettings)
		{
			CheckIsSetupCompleted();

			return _taskFactory.CreatePushNotificationOfferEnable(_notificationsApi, playerSettings);
		}

		public ITask<object> CreatePushNotificationSchedule(string title, string text, int notificationId, int timeSeconds,
			Dictionary<string, string> userData = null)
		{
			CheckIsSetupCompleted();

			return _taskFactory.CreatePushNotificationSchedule(_notificationsApi, title, text, notificationId, timeSeconds,
				userData);
		}

		public ITask<object> CreatePushNotificationCancelOne(int notificationId)
		{
			CheckIsSetupCompleted();

			return _taskFactory.CreatePushNotificationCancelOne(_notificationsApi, notificationId);
		}

		public ITask<object> CreatePushNotificationHideOne(int notificationId)
		{
			CheckIsSetupCompleted();

			return _taskFactory.CreatePushNotificationHideOne(_notificationsApi, notificationId);
		}

		public ITask<object> CreatePushNotificationCancelAll()
		{
			CheckIsSetupCompleted();

			return _taskFactory.CreatePushNotificationCancelAll(_notificationsApi);
		}

		public ITask<object> CreatePushNotificationHideAll()
		{
			CheckIsSetupCompleted();

			return _taskFactory.CreatePushNotificationHideAll(_notificationsApi);
		}

		public ITask<bool> CreatePushNotificationSetEnabled(bool enabled)
		{
			CheckIsSetupCompleted();

			// OnToggleNotificationEnabled is handed to the task, so switching notifications on
			// hands the stored entries to the plugin.
			return _taskFactory.CreatePushNotificationSetEnabled(_notificationsApi, enabled, OnToggleNotificationEnabled);
		}

		public ITask<object> CreatePushNotificationSystemSettings()
		{
			CheckIsSetupCompleted();

			return _taskFactory.CreatePushNotificationSystemSettings(_notificationsApi);
		}

		#region Application state handlers

		public void OnApplicationBackground()
		{
		}

		public void OnApplicationForeground()
		{
			// The settings check runs before the expired stored entries are dropped.
			CheckIfShouldShowEnableNotifySettingsWindow();
			RemoveOutdatedNotifications();
		}

		public void OnNotificationInitialized()
		{
			// Only the first call sets up returning notifications.
			if (!_isNotificationInitialized)
			{
				SetupReturningNotifications();

				_isNotificationInitialized = true;
			}
		}

		#endregion

		protected override void DoManagedDispose()
		{
			if (_loadingPlayer != null)
			{
				// Event handlers are detached before the references are cleared, so the sources no
				// longer call back into a disposed controller.
				_loadingPlayer.PropertyChanged -= OnPlayerLoaded;
				_loadingPlayer = null;
			}

			if (_application != null)
			{
				_application.PropertyChanged -= OnApplicationChanged;
				_application = null;
			}

			_playerController = null;

			_modelFactory = null;
			_taskFactory = null;

			_commonTaskFactory = null;
			_timeManager = null;

			if (_notificationsApi != null)
			{
				_notificationsApi.UnsubscribeHandlers();
				_notificationsApi.Dispose();
				_notificationsApi = null;
			}

			if (_stateManager != null)
			{
				_stateManager.RemoveStateHandler(this);
				_stateManager = null;
			}
			_settingsController = null;

			if (_storedNotifications != null) DisposeStoredNotifications();

			if (_investigationController != null)
			{
				_investigationController.InvestigationStateChanged -= UpdateReturningNotificationsOnEvent;
				_investigationController.NewInvestigation -= UpdateReturningNotificationsOnEvent;
				_investigationController = null;
			}
			_optionsController = null;

			if (_notifyTimer != null)
			{
				// The callback is removed before Complete, so completing the timer does not start
				// another update on a controller being disposed.
				_notifyTimer.RemoveOnCompleteCallback(UpdateReturningNotifications);
				_notifyTimer.Complete();
				_notifyTimer = null;
			}

			_timerFactory = null;
		}

		private void OnApplicationChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a runType change to something other than None sets up returning notifications.
			if (e.PropertyName == nameof(IApplication.runType))
			{
				if (_application.runType != ApplicationRunType.None)
				{
					SetupReturningNotifications();
				}
			}
		}

		private void SetupReturningNotifications()
		{
			var application = _application;
			var run = application.runType;

			// The handler is removed before any add, so it is never attached twice; on a Return
			// run it stays removed and the controller stops listening for run type changes.
			application.PropertyChanged -= OnApplicationChanged;

			if (run != ApplicationRunType.Return)
			{
				application.PropertyChanged += OnApplicationChanged;
			}

			if (run != ApplicationRunType.None)
			{
				// Any run other than First cancels the first-run notifications, whose ids are
				// shared with the first-run table.
				if (run != ApplicationRunType.First)
				{
					CancelFirstReturningNotifications();
				}

				_investigationController.InvestigationStateChanged += UpdateReturningNotificationsOnEvent;
				_investigationController.NewInvestigation += UpdateReturningNotificationsOnEvent;

				UpdateReturningNotifications();
			}
		}

		private void OnPlayerLoaded(object sender, PropertyChangedEventArgs e)
		{
			_loadingPlayer.PropertyChanged -= OnPlayerLoaded;
			_loadingPlayer = null;

			SetupReturningNotifications();
		}

		private void CancelFirstReturningNotifications()
		{
			var opts = _optionsController.options;

			// One id per entry of the first-run hours table, the same ids SetupNotificationByList
			// uses when isFirst is true.
			for (int i = 0, count = opts.firstReturningNotifyTimeHours.Length; i < count; i++)
			{
				CancelScheduledNotification(PushNotificationId.GetFirstReturningNotify(i));
			}

		}

		private void UpdateReturningNotificationsOnEvent(object sender, EventArgs e)
		{
			UpdateReturningNotifications();
		}

		/// <summary>
		/// The timer parameter is unused; it lets this method act as the timer's completion
		/// callback.
		/// </summary>
		private void UpdateReturningNotifications(Model.Timer.ITimer obj = null)
		{
			var notifyTimer = _notifyTimer;
			if (notifyTimer != null && notifyTimer.isRunning)
			{
				// The callback is removed before Cancel, so cancelling does not call this method
				// again while it is running.
				notifyTimer.RemoveOnCompleteCallback(UpdateReturningNotifications);
				notifyTimer.Cancel();
			}
			
			var opts = _optionsController.options;

			var isFirst = _application.runType == ApplicationRunType.First;
			int[] notifyTime;
			int updateTime;

			// A first run uses the hours table and its own refresh delay; any other run uses the
			// days table.
			if (isFirst)
			{
				notifyTime = opts.firstReturningNotifyTimeHours;
				updateTime = opts.delaySecondsForUpdateFirstReturningNotifies;
			}
			else
			{
				notifyTime = opts.commonReturningNotifyTimeDays;
				updateTime = opts.delaySecondsForUpdateCommonReturningNotifies;
			}

			// An empty table gives no timer, and the periodic updates stop.
			notifyTimer = SetupNotificationByList(notifyTime, updateTime, isFirst);
			
			if (notifyTimer != null)
			{
				notifyTimer.AddOnCompleteCallback(UpdateReturningNotifications);
			}
			_notifyTimer = notifyTimer;
		}

		[CanBeNull]
		private Model.Timer.ITimer SetupNotificationByList([NotNull] int[] list, int updateTime, bool isFirst = false)
		{
			Model.Timer.ITimer timer = null;

			var len = list.Length;
			if (len > 0)
			{
				var investigation = _investigationController?.investigation;
				var showCommonNotifies = true;

				if (investigation != null)
				{
					var chapter = investigation.chapter;
					var season = chapter.season;
					var num = chapter.num;
					var opts = _optionsController.options;
					// Notifications stop once the player reaches the last chapter of the last
					// season: with seasonsCount 3 and lastSeasonChapterNum[2] = 10, season 3
					// chapter 10 gives false, while season 3 chapter 9 or any chapter of season 2
					// gives true.
					showCommonNotifies = season < opts.seasonsCount || num < opts.lastSeasonChapterNum[season - 1];
				}

				if (showCommonNotifies)
				{
					var created = _playerController.current.created;
					var serverTime = _timeManager.currentTime;

					var notifyList = GetReturningNotificationList(investigation);
					int num = notifyList.Length;
					int i = 0;

					// Entry n of the table always maps to id n, scheduled when its delay is
					// positive and cancelled otherwise.
					for (var n = 0; n < len; n++)
					{
						var currentTime = list[n];
						int time;

						if (isFirst)
						{
							// In the first-run table entry 0 counts hours from now and later
							// entries count hours from player creation: created at 10:00, now
							// 12:00, entry 24 gives 22 hours, 79200 seconds, and entry 1 gives a
							// negative delay that cancels it.
							if (n == 0)
							{
								time = currentTime * TimeUtil.SECONDS_PER_HOUR; // конвертируем в секунды
							}
							else
							{
								time = Convert.ToInt32((created.AddHours(currentTime) - serverTime).TotalSeconds);
							}
						}
						else
						{
							// Common entries count whole days from now: 3 gives 259200 seconds.
							time = currentTime * TimeUtil.SECONDS_PER_DAY;
						}

						var notify = notifyList[i]; // получаем уведомление
						++i;
						// Texts repeat when the table is longer than the text list: seven entries
						// with five texts use texts 0 to 4, then 0 and 1.
						if (i >= num) i = 0; // считаем по кругу

						//если время больше 0 - вычисляем уведомление, иначе отменяем его, если он был установлен ранее
						if (time > 0)
						{
							ScheduleNotificationIfEnabled(GetReturningNotificationId(n, isFirst), notify.localizedTitle, notify.localizedDesc, time);
						}
						else
						{
							CancelScheduledNotification(GetReturningNotificationId(n, isFirst));
						}
					}
				}
				else
				{
					for (var i = 0; i < len; ++i)
					{
						CancelScheduledNotification(GetReturningNotificationId(i, isFirst));
					}
				}

				// The refresh timer is created whenever the table is not empty, even if every
				// entry was cancelled.
				timer = _timerFactory.CreateCountDownTimer(updateTime, "UpdateReturningNotifies");
			}

			return timer;
		}

		private int GetReturningNotificationId(int index, bool isFirst)
		{
			return isFirst
				? PushNotificationId.GetFirstReturningNotify(index)
				: PushNotificationId.GetCommonReturningNotify(index);
		}

		/// <summary>
		/// Получить уведомления для текщего расследования.
		/// </summary>
		[NotNull]
		private ReturningNotification[] GetReturningNotificationList([CanBeNull] IInvestigation investigation)
		{
			// Only an investigation that has started and whose prize is not yet taken gets
			// chapter-specific texts; every other case gets the five generic ones.
			if (investigation != null && investigation.state != InvestigationState.NotStarted && !investigation.isGotPrize)
			{
				ReturningNotification[] notifications = null;

				var keyPointNotifications = investigation.chapter.notifications;
				int len = keyPointNotifications?.Length ?? 0;
				ReturningNotificationsKeyPoint matchKeyPointNotification = null;

				if (keyPointNotifications != null && len > 0)
				{
					for (var i = 0; i < len; i++)
					{
						var keyPointNotification = keyPointNotifications[i];
						var dependency = keyPointNotification.dependency;
						// A key point's dependency is a zero-based mission index, so dependency 0
						// checks mission number 1.
						var mission = investigation.GetMissionByNum(dependency + 1);

						if (mission != null && mission.isCompleted)
						{
							// The completed key point with the highest dependency wins:
							// dependencies 0 and 2 with missions 1 and 3 both completed pick
							// dependency 2.
							if (matchKeyPointNotification == null ||
							    matchKeyPointNotification.dependency < dependency)
							{
								matchKeyPointNotification = keyPointNotification;
							}
						}
					}
				}

				if (matchKeyPointNotification != null) notifications = matchKeyPointNotification.notifications;

				// With no completed key point, or one without texts, a single default text is
				// used.
				return notifications ?? new[]
				{
					new ReturningNotification(Lang.returningNotifyDefaultTitle.ToString(), Lang.returningNotifyDefaultText.ToString())
				};
			}

			return new[]
			{
				new ReturningNotification(Lang.returningNotify0Title  .ToString(), Lang.returningNotify0Desc  .ToString()),
				new ReturningNotification(Lang.returningNotify1Title  .ToString(), Lang.returningNotify1Desc  .ToString()),
				new ReturningNotification(Lang.returningNotify2Title  .ToString(), Lang.returningNotify2Desc  .ToString()),
				new ReturningNotification(Lang.returningNotify3Title  .ToString(), Lang.returningNotify3Desc  .ToString()),
				new ReturningNotification(Lang.returningNotify4Title  .ToString(), Lang.returningNotify4Desc  .ToString()),
			};
		}

		private void SubscribeToUtNotificationsEvents()
		{
			// register for push notifications
			_notificationsApi.OnSendRegistrationId = OnSendRegistrationIdHandler;

			// handle notification to open it
			_notificationsApi.OnNotificationClicked = OnNotificationClickedHandler;

			// triggered each time a notification is received
			_notificationsApi.OnNotificationsReceived = OnNotificationsReceivedHandler;
		}

		private void OnSendRegistrationIdHandler(string providerName, string registrationId)
		{
			ULog.Info("Push-notifications registration complete. Provider: " + providerName + ", Id: " + registrationId);
		}

		private void OnNotificationClickedHandler(ReceivedNotification notify)
		{
			Trace($"Notification was clicked: {notify}");
		}

		private void OnNotificationsReceivedHandler(IList<ReceivedNotification> listNotifications)
		{
			Trace("Notifications was received: " + listNotifications.Join(", "));
		}

		private void OnToggleNotificationEnabled(bool enabled)
		{
			Trace("Toggle notification enabled: " + enabled);
			
			// Only switching on does anything, and then only when the player has settings and the
			// system allows notifications.
			if (!enabled) return;
			if (_playerController.current?.settings == null)
			{
				ULog.Error("UTNotification enabled, but player settings are null");
				return;
			}
			if (!IsNotificationsAllowed())
			{
				ULog.Error("UTNotification enabled, but system settings are mismatch");
				return;
			}
			
			Trace("ScheduleStoredNotifications");
			ScheduleStoredNotifications();
		}
		
		private void ScheduleStoredNotifications()
		{
			var actualNotifications = new List<IPushNotification>();
			// Expired entries are removed and disposed first; the rest are collected for
			// scheduling.
			RemoveOutdatedNotifications(actualNotifications);

			var count = actualNotifications.Count;
			Trace($"Actual notifications count: {count}");
			if (count > 0)
			{
				var scheduleSequence = _commonTaskFactory.CreateSequence<object>();
				var currentTime = _timeManager.currentTime;

				for (var i = 0; i < count; i++)
				{
					var n = actualNotifications[i];

					Trace($"Add notify <{n.id}> to schedule.");
					// The delay is the time still remaining: show time 13:00 at current time 12:30
					// gives 1800 seconds.
					var reqFunc = CreatePushNotificationSchedule(n.title, n.text, n.id, (int)(n.timeShow - currentTime).TotalSeconds, n.userData);
					scheduleSequence.Add(reqFunc);
					// The loop walks the collected list, not the dictionary, so removing entries
					// here does not disturb it.
					_storedNotifications.Remove(n.id);
				}

				Trace($"Schedule {scheduleSequence.size} notification.");
				// Entries handed to the plugin are removed from storage, so a later cancel reaches
				// the plugin and turning notifications on again does not schedule them again.
				ExecuteTask(scheduleSequence); // no callback for call because some type errors are not proceed
			}
		}

		private void CheckIfShouldShowEnableNotifySettingsWindow()
		{
			var settings = _playerController.current?.settings;

			if (settings != null && settings.notifyEnabled && !IsNotificationsAllowed())
			{
				// If the plugin is still on, it is switched off first, and OnSetEnableComplete
				// continues; otherwise the setting is reset at once.
				if (IsNotificationsOn())
				{
					var setEnableTask = CreatePushNotificationSetEnabled(false);
					setEnableTask.AddOnCompleteCallback(OnSetEnableComplete);
					setEnableTask.Execute();
				}
				else
				{
					DisableInSettingsAndShowEnableSettingsWindow();
				}
			}
		}

		private void OnShowEnableNotifyWindowComplete(ITaskResult<ITask<object>, object> res)
		{
			if (res.error != null)
			{
				ULog.Error($"Show enable notify window failed: {res.error}");
			}
		}

		private void AddStoredNotification(IPushNotification notify)
		{
			// Created lazily, so storage exists only once something has been stored.
			if (_storedNotifications == null) _storedNotifications = new Dictionary<int, IPushNotification>();
			if (!_storedNotifications.ContainsKey(notify.id))
			{
				_storedNotifications.Add(notify.id, notify);
			}
			else
			{
				// На всякий случай. По хорошему не должна сюда попадать.
				_storedNotifications[notify.id] = notify;
			}
		}

		private bool CheckIfNotificationStoredAndRemove(int notificationId)
		{
			// Returns true only when an entry was actually removed; with no storage it is false.
			if (_storedNotifications != null)
			{
				Trace($"Remove from storage <{notificationId}>");
				return _storedNotifications.Remove(notificationId);
			}
			else
			{
				return false;
			}
		}

		private void RemoveOutdatedNotifications(IList<IPushNotification> actualNotifications = null)
		{
			if (_storedNotifications != null)
			{
				var currentTime = _timeManager.currentTime;
				// Keys are collected and removed after the loop, because a Dictionary cannot
				// change while it is enumerated.
				var stubs = new List<int>();

				foreach (var pair in _storedNotifications)
				{
					var n = pair.Value;
					if (n != null)
					{
						// A show time equal to the current time already counts as expired.
						if (n.timeShow <= currentTime)
						{
							Trace($"Remove outdated notification <{n.id}>, timeShow: {n.timeShow}, currentTime: {currentTime}");
							stubs.Add(pair.Key); // Можно и так перебрать уже удалить.
							n.Dispose(); //диспозим наше уведомление
						}
						else if (actualNotifications != null)
						{
							actualNotifications.Add(n); // Так можно сразу записать актуальные.
						}
					}
					else
					{
						Trace("Can't remove outdated notification: value is null.");
						stubs.Add(pair.Key);
					}
				}

				for (int i = 0, len = stubs.Count; i < len; i++)
				{
					_storedNotifications.Remove(stubs[i]);
				}
			}
		}
		
		private void OnSetEnableComplete(ITaskResult<ITask<bool>, bool> res)
		{
			if (res.error == null)
			{
				// The plugin must report off before the setting is reset; a success that still
				// reports on is only logged.
				if (!IsNotificationsOn())
				{
					DisableInSettingsAndShowEnableSettingsWindow();
				}
				else
				{
					ULog.Error("Disable was complete with success but plugin returns enabled");
				}
			}
			else
			{
				ULog.Error($"Set disable notifications failed: {res.error}");
			}
		}
		
		private void DisableInSettingsAndShowEnableSettingsWindow()
		{
			var settings = _playerController.current?.settings;

			// The conditions are checked again because this can run after a task finishes, when
			// they may have changed.
			if (settings != null && settings.notifyEnabled && !IsNotificationsAllowed())
			{
				ULog.Info("Player settings notifyEnabled did reset by disabled notifications in system settings");
				
				_settingsController.SetNotifyEnabled(false);

				// The window is opened only if it is not already showing, so repeated foreground
				// events do not stack windows.
				if (!_settingsController.IsEnableNotifyWindowOpened())
				{
					var showCurtainTask = _settingsController.CreateShowEnableNotifyWindowTask();
					ExecuteTask(showCurtainTask, OnShowEnableNotifyWindowComplete);
				}
			}
		}
		
		private void DisposeStoredNotifications()
		{
			// Every stored entry is disposed, then storage is cleared and set to null, so a later
			// AddStoredNotification starts a new dictionary.
			foreach (var pair in _storedNotifications)
			{
				pair.Value?.Dispose();
			}

			_storedNotifications.Clear();
			_storedNotifications = null;
		}
	}
}
