// Stand-in for Unity Cloud User Reporting (a reporting server, not rebuilt): the client makes an
// empty report locally; sending a report answers that it failed, since there is no server. No
// screenshot can be taken: there is no renderer.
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
    }
}

namespace Unity.Cloud.UserReporting.Client
{
    /// <summary>Nothing is kept, measured or taken here, so the settings are not used.</summary>
    public class UserReportingClientConfiguration
    {
        public UserReportingClientConfiguration(int maximumEventCount, int maximumMeasureCount, int framesPerMeasure,
            int maximumScreenshotCount)
        {
        }
    }

    public class UserReportingClient
    {
        public UserReportingClient(UserReportingClientConfiguration configuration)
        {
        }

        public bool SendEventsToAnalytics { get; set; }

        /// <summary>A report is made of nothing, so logged events are not kept.</summary>
        public void LogEvent(UserReportEventLevel level, string message)
        {
        }

        public void LogException(Exception exception)
        {
        }

        public void CreateUserReport(Action<UserReport> callback)
        {
            callback(new UserReport());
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
