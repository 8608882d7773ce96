/*
 * Task that cancels every notification through a supplied notifications API. Setup must be called
 * first to store the API and mark setup complete. DoExecute then cancels and succeeds, but only
 * when both the setup and the initialization checks pass.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public class PushNotificationCancelAllTask : PushNotificationTask
    {
        public void Setup([NotNull] IUtNotificationsApi notificationsApi)
        {
            if (notificationsApi == null) throw new ArgumentNullException("notificationsApi");

            this._notificationsApi = notificationsApi;
            this.SetupComplete();
        }

        /// <see cref="TaskBase{TResultData}.DoExecute()"/>
        protected override void DoExecute()
        {
            if (this.CheckIsSetupCompletedOrFail() && this.CheckIsInitializedOrFail())
            {
                this._notificationsApi.CancelAllNotifications();
                this.Succeed();
            }
        }

        /// <see cref="TaskBase{TResultData}.DoInterrupt()"/>
        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            // Dropping the reference means a disposed task no longer holds the API.
            this._notificationsApi = null;
        }
    }
}
