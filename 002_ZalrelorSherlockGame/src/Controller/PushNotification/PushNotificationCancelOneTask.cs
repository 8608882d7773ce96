/*
 * Task that cancels a single notification by id through a supplied notifications API. Setup stores
 * the API and id and marks setup complete, and it has to come before execution. DoExecute cancels
 * only when both the setup and the initialization checks pass, then succeeds.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public class PushNotificationCancelOneTask : PushNotificationTask
    {
        private int _notificationId;

        public void Setup([NotNull] IUtNotificationsApi notificationsApi, int notificationId)
        {
            if (notificationsApi == null) throw new ArgumentNullException("notificationsApi");
            // Zero is accepted and only negative ids are rejected; for example, -1 throws before
            // any field is set.
            if (notificationId < 0) throw new ArgumentOutOfRangeException("notificationId");

            this._notificationsApi = notificationsApi;
            this._notificationId = notificationId;

            this.SetupComplete();
        }

        /// <see cref="TaskBase{TResultData}.DoExecute()"/>
        protected override void DoExecute()
        {
            if (this.CheckIsSetupCompletedOrFail() && this.CheckIsInitializedOrFail())
            {
                this._notificationsApi.CancelNotification(this._notificationId);
                this.Succeed();
            }
        }

        /// <see cref="TaskBase{TResultData}.DoInterrupt()"/>
        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            this._notificationsApi = null;
            // The id is reset to zero together with the API reference, so a disposed task keeps no
            // target.
            this._notificationId = 0;
        }
    }
}
