/*
 * Declares the controller for local notifications, with synchronous helpers and methods that
 * create tasks. Each Create method has a counterpart in IPushNotificationTaskFactory that also
 * takes an IUtNotificationsApi, and for initialize a state handler and for set-enabled an optional
 * callback. Setup receives both IPushNotificationApiFactory, which produces that API object, and
 * the task factory. The LocStr alias shortens ILocalizedString for the localized scheduling
 * overload.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Model.Application;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

using LocStr = Zalrelor.Sherlock.Game.Controller.Localization.ILocalizedString;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public interface IPushNotificationController : IController, IDisposable
    {
        /// <summary>
        /// Takes twelve collaborators, among them the notification API factory, the model factory
        /// and the task factory.
        /// </summary>
        void Setup([NotNull] IOptionsController optionsController, [NotNull] IInvestigationController investigationController,
            [NotNull] IPlayerController playerController, [NotNull] ISettingsController settingsController,
            [NotNull] IApplicationStateManager stateManager, [NotNull] ITimerFactory timerFactory,
            [NotNull] IPushNotificationModelFactory modelFactory, [NotNull] IPushNotificationTaskFactory taskFactory,
            [NotNull] IPushNotificationApiFactory notificationApiFactory, [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] ITimeManager timeManager, [NotNull] IApplication application);

        /// <summary>
        /// Paired with IsNotificationsAllowed, in parallel with NotificationsEnabled and
        /// NotificationsAllowed on IUtNotificationsApi.
        /// </summary>
        bool IsNotificationsOn();
        bool IsNotificationsAllowed();
        /// <summary>
        /// Overload taking localized title and text; the string overload below requires both to be
        /// non-empty. userData defaults to null in both.
        /// </summary>
        void ScheduleNotificationIfEnabled(int notificationId, [NotNull] LocStr title, [NotNull] LocStr text,
            int timeSeconds, Dictionary<string, string> userData = null);
        void ScheduleNotificationIfEnabled(int notificationId, [NotNull, NotEmpty] string title,
            [NotNull, NotEmpty] string text, int timeSeconds, Dictionary<string, string> userData = null);
        /// <summary>
        /// Takes the same integer id that was given when scheduling.
        /// </summary>
        void CancelScheduledNotification(int notificationId);

        /// <summary>
        /// willHandleReceivedNotifications, startId and incrementalId match
        /// IUtNotificationsApi.Initialize, with the same defaults of 0 and false.
        /// </summary>
        [NotNull]
        ITask<object> CreatePushNotificationInitialize(bool willHandleReceivedNotifications,
            int startId = 0, bool incrementalId = false);

        /// <summary>
        /// Takes the player settings, as CreatePushNotificationOfferEnable does.
        /// </summary>
        [NotNull]
        ITask<object> CreatePushNotificationSetup([NotNull] IPlayerSettings playerSettings);

        [NotNull]
        ITask<object> CreatePushNotificationOfferEnable([NotNull] IPlayerSettings playerSettings);

        /// <summary>
        /// Argument order differs from ScheduleNotificationIfEnabled: here title and text come
        /// before notificationId, there the id comes first.
        /// </summary>
        [NotNull]
        ITask<object> CreatePushNotificationSchedule([NotNull, NotEmpty] string title, [NotNull, NotEmpty] string text,
            int notificationId, int timeSeconds, Dictionary<string, string> userData = null);

        /// <summary>
        /// Cancel and hide are separate operations, matching CancelNotification and
        /// HideNotification on IUtNotificationsApi; the All pair below follows the same split.
        /// </summary>
        [NotNull]
        ITask<object> CreatePushNotificationCancelOne(int notificationId);

        [NotNull]
        ITask<object> CreatePushNotificationHideOne(int notificationId);

        [NotNull]
        ITask<object> CreatePushNotificationCancelAll();

        [NotNull]
        ITask<object> CreatePushNotificationHideAll();

        /// <summary>
        /// The only task here with a bool result; its factory counterpart also accepts an optional
        /// callback that receives a bool.
        /// </summary>
        [NotNull]
        ITask<bool> CreatePushNotificationSetEnabled(bool enabled);

        /// <summary>
        /// Takes no arguments; its factory counterpart needs only the API object.
        /// </summary>
        [NotNull]
        ITask<object> CreatePushNotificationSystemSettings();

        void OnNotificationInitialized();
    }
}
