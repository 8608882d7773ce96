/*
 * Builds notification model objects by passing the id, title, text, show time and user data
 * straight to the PushNotification constructor, with no checks of its own. Disposal has nothing to
 * release.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.PushNotification;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public class PushNotificationModelFactory : Factory, IPushNotificationModelFactory
    {
        public IPushNotification CreatePushNotification(int id, string title, string text, DateTime timeShow,
            Dictionary<string, string> userData)
        {
            return new Model.PushNotification.PushNotification(id, title, text, timeShow, userData);
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
