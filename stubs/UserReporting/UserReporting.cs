// Stand-in for Unity Cloud User Reporting (a reporting server, not rebuilt): the client keeps the
// logged events and makes a report of them locally; sending a report answers that it failed,
// since there is no server. No screenshot can be taken: there is no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using Unity.Cloud.UserReporting.Client;

namespace Unity.Cloud.UserReporting
{
    public enum UserReportEventLevel
    {
        Warning,
        Error
    }

    public struct UserReportNamedValue
    {
        public UserReportNamedValue(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public override string ToString() => Name + "=" + Value;
    }

    public struct UserReportEvent
    {
        public UserReportEventLevel Level { get; set; }

        public string Message { get; set; }
    }

    public struct UserReportScreenshot
    {
        public string DataBase64 { get; set; }
    }

    public class UserReport
    {
        public string Summary { get; set; }

        public List<UserReportNamedValue> DeviceMetadata { get; set; } = new List<UserReportNamedValue>();

        public List<UserReportNamedValue> Fields { get; set; } = new List<UserReportNamedValue>();

        public List<UserReportNamedValue> Dimensions { get; set; } = new List<UserReportNamedValue>();

        public List<UserReportEvent> Events { get; set; } = new List<UserReportEvent>();
    }
}

namespace Unity.Cloud.UserReporting.Client
{
    /// <summary>Only the event count is used: nothing is measured and no screenshot is taken.</summary>
    public class UserReportingClientConfiguration
    {
        public UserReportingClientConfiguration(int maximumEventCount, int maximumMeasureCount, int framesPerMeasure,
            int maximumScreenshotCount)
        {
            MaximumEventCount = maximumEventCount;
        }

        public int MaximumEventCount { get; }
    }

    public class UserReportingClient
    {
        private readonly UserReportingClientConfiguration _configuration;
        private readonly List<UserReportEvent> _events = new List<UserReportEvent>();

        public UserReportingClient(UserReportingClientConfiguration configuration)
        {
            _configuration = configuration;
        }

        public bool SendEventsToAnalytics { get; set; }

        /// <summary>Keeps the last MaximumEventCount events.</summary>
        public void LogEvent(UserReportEventLevel level, string message)
        {
            _events.Add(new UserReportEvent { Level = level, Message = message });
            if (_events.Count > _configuration.MaximumEventCount)
                _events.RemoveRange(0, _events.Count - _configuration.MaximumEventCount);
        }

        public void LogException(Exception exception)
        {
            LogEvent(UserReportEventLevel.Error, exception.ToString());
        }

        /// <summary>Makes a report of the events logged so far.</summary>
        public void CreateUserReport(Action<UserReport> callback)
        {
            callback(new UserReport { Events = new List<UserReportEvent>(_events) });
        }

        /// <summary>There is no server: the callback is told that sending failed.</summary>
        public void SendUserReport(UserReport report, Action<bool, UserReport> callback)
        {
            callback?.Invoke(false, report);
        }

        /// <summary>There is no renderer: the screenshot comes back empty.</summary>
        public void TakeScreenshot(int maximumWidth, int maximumHeight, Action<UserReportScreenshot> callback)
        {
            callback?.Invoke(new UserReportScreenshot { DataBase64 = string.Empty });
        }
    }
}

namespace Unity.Cloud.UserReporting.Plugin
{
    public static class UnityUserReporting
    {
        public static UserReportingClient CurrentClient { get; private set; }

        public static void Configure(UserReportingClientConfiguration configuration)
        {
            CurrentClient = new UserReportingClient(configuration);
        }
    }

    /// <summary>
    /// Coroutine that measures the frame for the client; nothing is measured here, so it ends at
    /// once.
    /// </summary>
    public class UnityUserReportingUpdater : IEnumerator
    {
        public object Current => null;

        public bool MoveNext() => false;

        public void Reset()
        {
        }
    }
}
