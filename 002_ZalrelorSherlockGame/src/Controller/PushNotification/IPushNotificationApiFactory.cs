/*
 * Produces the IUtNotificationsApi object that each notification task factory method takes first.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public interface IPushNotificationApiFactory : IFactory
    {
        [NotNull]
        IUtNotificationsApi CreateUtNotificationsApi();
    }
}
