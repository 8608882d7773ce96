/*
 * Hides one notification that has already been posted, chosen by its id, through the shared
 * notifications API. Setup checks and stores the API and the id, then marks setup complete.
 * DoExecute then confirms both that setup is done and that the plugin is initialized before it
 * calls HideNotification and succeeds.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public class PushNotificationHideOneTask : PushNotificationTask
    {
        private int _notificationId;

        public void Setup([NotNull] IUtNotificationsApi notificationsApi, int notificationId)
        {
            if (notificationsApi == null)
            {
                throw new ArgumentNullException(nameof(notificationsApi));
            }

            // Only negative ids throw here, so zero is a valid id.
            if (notificationId < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(notificationId));
            }

            _notificationsApi = notificationsApi;
            _notificationId = notificationId;

            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail() && CheckIsInitializedOrFail())
            {
                _notificationsApi.HideNotification(_notificationId);

                Succeed();
            }
        }

        protected override void DoInterrupt()
        {
        }

        /// <summary>
        /// Resets the fields so that the disposed task no longer holds the API.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _notificationsApi = null;
            _notificationId = 0;
        }
    }
}
