/*
 * Factory creating a fresh UtNotificationsApi on every call; it holds no state, so managed
 * disposal has nothing to release.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public class PushNotificationApiFactory : Factory, IPushNotificationApiFactory
    {
        public IUtNotificationsApi CreateUtNotificationsApi()
        {
            return new UtNotificationsApi();
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
