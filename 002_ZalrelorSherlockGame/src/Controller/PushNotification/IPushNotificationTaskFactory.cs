/*
 * Creates the tasks that act on local notifications. Every method takes the IUtNotificationsApi to
 * operate on as its first, non-null argument, so one factory can serve any API object. The
 * remaining parameters follow the matching IPushNotificationController methods. Initialize also
 * takes a state handler, and set-enabled also takes an optional callback.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public interface IPushNotificationTaskFactory : IFactory
    {
        /// <summary>
        /// The state handler is the only input beyond the controller's initialize method; startId
        /// and incrementalId default to 0 and false.
        /// </summary>
        [NotNull]
        ITask<object> CreatePushNotificationInitialize([NotNull] IUtNotificationsApi notificationsApi,
            [NotNull] IApplicationStateHandler stateHandler, bool willHandleReceivedNotifications, int startId = 0,
            bool incrementalId = false);

        [NotNull]
        ITask<object> CreatePushNotificationSetup([NotNull] IUtNotificationsApi notificationsApi,
            [NotNull] IPlayerSettings playerSettings);

        [NotNull]
        ITask<object> CreatePushNotificationOfferEnable([NotNull] IUtNotificationsApi notificationsApi,
            [NotNull] IPlayerSettings playerSettings);

        /// <summary>
        /// Title and text must be non-empty; userData defaults to null.
        /// </summary>
        [NotNull]
        ITask<object> CreatePushNotificationSchedule([NotNull] IUtNotificationsApi notificationsApi,
            [NotNull, NotEmpty] string title, [NotNull, NotEmpty] string text, int notificationId, int timeSeconds,
            Dictionary<string, string> userData = null);

        /// <summary>
        /// Cancel and hide stay separate, matching CancelNotification and HideNotification on the
        /// API.
        /// </summary>
        [NotNull]
        ITask<object> CreatePushNotificationCancelOne([NotNull] IUtNotificationsApi notificationsApi,
            int notificationId);

        [NotNull]
        ITask<object> CreatePushNotificationHideOne([NotNull] IUtNotificationsApi notificationsApi,
            int notificationId);

        [NotNull]
        ITask<object> CreatePushNotificationCancelAll([NotNull] IUtNotificationsApi notificationsApi);

        [NotNull]
        ITask<object> CreatePushNotificationHideAll([NotNull] IUtNotificationsApi notificationsApi);

        /// <summary>
        /// The optional toggleEnabledCallback receives a bool, and the returned task also yields a
        /// bool.
        /// </summary>
        [NotNull]
        ITask<bool> CreatePushNotificationSetEnabled([NotNull] IUtNotificationsApi notificationsApi, bool enabled,
            Action<bool> toggleEnabledCallback = null);

        /// <summary>
        /// Needs nothing besides the API object.
        /// </summary>
        [NotNull]
        ITask<object> CreatePushNotificationSystemSettings([NotNull] IUtNotificationsApi notificationsApi);
    }
}
