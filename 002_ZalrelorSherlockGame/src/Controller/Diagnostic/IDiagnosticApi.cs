/*
 * Declares the diagnostic backend, which is built on the Unity user reporting types. After Init it
 * logs events and exceptions, updates metrics, takes screenshots, and sends typed reports. It is
 * disposable.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine.Events;
using UnityEngine;
using Zalrelor.UnityCoreLib.Task;
using Unity.Cloud.UserReporting;
using Unity.Cloud.UserReporting.Client;
using Zalrelor.UnityCoreLib.Core.Result;

namespace Zalrelor.Sherlock.Game.Controller.Diagnostic
{
    public interface IDiagnosticApi : IDisposable
    {
        /// <summary>
        /// Проинициализировано ли.
        /// </summary>
        bool isInitialized { get; }

        bool isSendingReport { get; }

        void Init(int maximumEventCount, bool sendEventsToAnalytics);

        void LogEvent(UserReportEventLevel level, [NotNull, NotEmpty] string message);

        void LogException(Exception exception);

		void UpdateMetrics();

        /// <summary>
        /// Only the type and a non-empty summary are required. The handler, metadata, fields and
        /// hashTag all default to null.
        /// </summary>
        void SendReport(DiagnosticReportType type, [NotNull, NotEmpty] string summary, DidComplete handler = null, IList<UserReportNamedValue> metadata = null, IList<UserReportNamedValue> fields = null, string hashTag = null);

        void TakeScreenshot(int maximumWidth, int maximumHeight);
    }
}
