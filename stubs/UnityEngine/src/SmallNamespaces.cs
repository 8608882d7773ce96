// Stands in for the Unity engine (UnityEngine.Rendering, .Serialization, .Assertions, .Analytics): a plain replacement that lets the project's code run outside Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    /// <summary>Groups renderers for sorting; holds its sorting layer and order.</summary>
    public sealed class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }
}

namespace UnityEngine.Serialization
{
    /// <summary>Names a field's former name; the stand-in has no stored data, so it changes nothing.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        /// <summary>
        /// The old name is ignored here, while Unity's attribute stores it and exposes it as the
        /// oldName property.
        /// </summary>
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>The game imports this namespace but calls nothing in it.</summary>
    public static class Assert
    {
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok = 0,
        NotInitialized = 1,
        AnalyticsDisabled = 2,
        TooManyItems = 3,
        SizeLimitReached = 4,
        TooManyRequests = 5,
        InvalidData = 6,
        UnsupportedPlatform = 7
    }

    /// <summary>
    /// Only Soft is defined in this stub, while Unity's AcquisitionType also has Premium.
    /// </summary>
    public enum AcquisitionType
    {
        Soft = 0
    }

    public enum AuthorizationNetwork
    {
        None = 0,
        Facebook = 2
    }

    public enum StoreType
    {
        Soft = 0,
        Premium = 1
    }

    /// <summary>
    /// Standard analytics events. They are not sent anywhere: each is kept, with its parameters, in
    /// <see cref="sent"/>, and Ok is returned.
    /// </summary>
    public static class AnalyticsEvent
    {
        private static readonly List<KeyValuePair<string, IDictionary<string, object>>> sentEvents =
            new List<KeyValuePair<string, IDictionary<string, object>>>();

        /// <summary>The events recorded so far: name and parameters.</summary>
        public static IReadOnlyList<KeyValuePair<string, IDictionary<string, object>>> sent => sentEvents;

        private static AnalyticsResult Send(string name, IDictionary<string, object> eventData, params (string key, object value)[] parameters)
        {
            var data = eventData != null ? new Dictionary<string, object>(eventData) : new Dictionary<string, object>();
            foreach (var (key, value) in parameters)
            {
                if (value != null) data[key] = value;
            }
            sentEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(name, data));
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult Custom(string eventName, IDictionary<string, object> eventData = null) => Send(eventName, eventData);

        public static AnalyticsResult ScreenVisit(string screenName, IDictionary<string, object> eventData = null) =>
            Send("screen_visit", eventData, ("screen_name", screenName));

        public static AnalyticsResult LevelStart(int levelIndex, IDictionary<string, object> eventData = null) =>
            Send("level_start", eventData, ("level_index", levelIndex));

        public static AnalyticsResult LevelComplete(int levelIndex, IDictionary<string, object> eventData = null) =>
            Send("level_complete", eventData, ("level_index", levelIndex));

        public static AnalyticsResult LevelFail(int levelIndex, IDictionary<string, object> eventData = null) =>
            Send("level_fail", eventData, ("level_index", levelIndex));

        public static AnalyticsResult LevelQuit(int levelIndex, IDictionary<string, object> eventData = null) =>
            Send("level_quit", eventData, ("level_index", levelIndex));

        public static AnalyticsResult StoreOpened(StoreType storeType, IDictionary<string, object> eventData = null) =>
            Send("store_opened", eventData, ("type", storeType.ToString()));

        public static AnalyticsResult UserSignup(AuthorizationNetwork authorizationNetwork, IDictionary<string, object> eventData = null) =>
            Send("user_signup", eventData, ("authorization_network", authorizationNetwork.ToString()));

        public static AnalyticsResult PushNotificationEnable(IDictionary<string, object> eventData = null) =>
            Send("push_notification_enable", eventData);

        public static AnalyticsResult ItemAcquired(AcquisitionType currencyType, string transactionContext, float amount, string itemId,
            string itemType, string level = null, string transactionId = null, IDictionary<string, object> eventData = null) =>
            Send("item_acquired", eventData, ("currency_type", currencyType.ToString()), ("transaction_context", transactionContext),
                ("amount", amount), ("item_id", itemId), ("item_type", itemType), ("level", level), ("transaction_id", transactionId));

        public static AnalyticsResult ItemSpent(AcquisitionType currencyType, string transactionContext, float amount, string itemId,
            string itemType, string level = null, string transactionId = null, IDictionary<string, object> eventData = null) =>
            Send("item_spent", eventData, ("currency_type", currencyType.ToString()), ("transaction_context", transactionContext),
                ("amount", amount), ("item_id", itemId), ("item_type", itemType), ("level", level), ("transaction_id", transactionId));
    }
}
