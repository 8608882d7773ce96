/*
 * Base class for push-notification tasks. It holds the notifications API that subclasses set in
 * Setup, files errors under the push-notification error domain, and logs under the Push section.
 * Each of the three Check...OrFail helpers returns true when its plugin condition holds. Otherwise
 * it fails the task with its own error code and returns false, so callers chain the helpers with
 * && and stop at the first failure.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public abstract class PushNotificationTask<TResultData> : TaskBase<TResultData>
    {
        protected IUtNotificationsApi _notificationsApi;

        protected override string errorDomain => PushNotificationErrorCode.domain;

        protected override LogSection defaultLogSection => LogSection.Push;

        /// <summary>
        /// These helpers dereference _notificationsApi with no null check, so callers place
        /// CheckIsSetupCompletedOrFail first in the same &amp;&amp; chain.
        /// </summary>
        protected bool CheckIsInitializedOrFail()
        {
            if (_notificationsApi.isInitialized)
            {
                return true;
            }

            FailWith(PushNotificationErrorCode.domain, PushNotificationErrorCode.INITIALIZATION_IS_REQUIRED,
                $"{GetType().Name} - UTNotifications hasn't been initialized yet!",
                Localization.Generated.Lang.pushNotificationErrorInitializeIsRequiredMsg);
            return false;
        }

        protected bool CheckIsEnabledOrFail()
        {
            if (_notificationsApi.NotificationsEnabled())
            {
                return true;
            }

            FailWith(PushNotificationErrorCode.domain, PushNotificationErrorCode.NOTIFICATIONS_DISABLED,
                $"{GetType().Name} - Push-notifications disabled",
                Localization.Generated.Lang.pushNotificationErrorDisabledMsg);
            return false;
        }

        protected bool CheckIsAllowedOrFail()
        {
            if (_notificationsApi.NotificationsAllowed())
            {
                return true;
            }

            FailWith(PushNotificationErrorCode.domain, PushNotificationErrorCode.NOTIFICATIONS_DISALLOWED,
                $"{GetType().Name} - Push-notifications not allowed",
                Localization.Generated.Lang.pushNotificationErrorDisallowedMsg);
            return false;
        }
    }

    /// <summary>
    /// The non-generic form is for tasks that carry no result data. They complete with Succeed()
    /// and are handed out as ITask&lt;object&gt;.
    /// </summary>
    public abstract class PushNotificationTask : PushNotificationTask<object>
    {
    }
}
