/*
 * Builds a notification model from an id, title, text, display time as DateTime and string-keyed
 * user data.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.PushNotification;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public interface IPushNotificationModelFactory : IFactory
    {
        [NotNull]
        IPushNotification CreatePushNotification(int id, string title, string text, DateTime timeShow,
            Dictionary<string, string> userData);
    }
}
