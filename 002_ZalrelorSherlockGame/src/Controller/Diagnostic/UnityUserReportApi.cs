/*
 * Wraps the Unity Cloud User Reporting client to log events and exceptions, collect metrics, take
 * screenshots and send bug reports. Init must run once before the other operations, each of which
 * calls RequireInit and throws if no client exists. SendReport stores the report's details in
 * fields and asks the client to create a report. OnCreateBugReport fills in and sends that report,
 * and OnSendBugReport clears the fields, reconfigures the client and passes the outcome to the
 * caller's handler. Only one report can be in flight, because the callbacks share those fields.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Unity.Cloud.UserReporting;
using Unity.Cloud.UserReporting.Client;
using Unity.Cloud.UserReporting.Plugin;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Logging = Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Localization = Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Zalrelor.Sherlock.Game.Controller.Diagnostic
{
    [ExcludeFromCodeCoverage]
    public class UnityUserReportApi : Disposable, IDiagnosticApi
    {
        private const string DIMENSION_TYPE     = "Type";
        private const string DIMENSION_PLATFORM = "Platform";
        private const string DIMENSION_VERSION  = "Version";

        private IApplicationManager _applicationManager;
        private ICoroutineRunner    _coroutineRunner;

        /// <summary>
        /// _client doubles as the initialization flag: isInitialized is true exactly when it is
        /// non-null.
        /// </summary>
        private UserReportingClient          _client;
        private UnityUserReportingUpdater    _updater;

        /// <summary>
        /// Set by SendReport and cleared in OnSendBugReport; while it is true, a new SendReport
        /// throws.
        /// </summary>
        private bool                         _isSendingReport = false;

        /// <summary>
        /// State of the report in flight, written by SendReport and read by the create and send
        /// callbacks, which receive only the report itself.
        /// </summary>
        private DiagnosticReportType                        _curType;
        private string                                      _curHashTag;
        private string                                      _curSummary;
        private DidComplete                                 _curSendHandler;
        private IList<UserReportNamedValue>                 _curMetadata;
        private IList<UserReportNamedValue>                 _curFields;

        /// <summary>
        /// Limits for the client configuration, stored so CreateClient can build the same
        /// configuration again after each send.
        /// </summary>
        private int                                         _maximumEventCount;
        private int                                         _maximumMeasureCount;
        private int                                         _framesPerMeasure;
        private int                                         _maximumScreenshotCount;

        public UnityUserReportApi([NotNull] IApplicationManager applicationManager
                                , [NotNull] ICoroutineRunner    coroutineRunner)
        {
            if (applicationManager == null)
            {
                throw new ArgumentNullException("applicationManager");
            }

            if (coroutineRunner == null)
            {
                throw new ArgumentNullException("coroutineRunner");
            }

            _applicationManager = applicationManager;
            _coroutineRunner    = coroutineRunner;
        }

        public bool isInitialized
        {
            get
            {
                return _client != null;
            }
        }

        public bool isSendingReport
        {
            get
            {
                return _isSendingReport;
            }
        }

        public void Init(int  maximumEventCount       , 
                         bool sendEventsToAnalytics   )
        {
            // A second Init throws instead of replacing the existing client.
            if (isInitialized)
            {
                throw new InvalidOperationException("API already initialized.");
            }

            if (_client == null)
            {
                // The measure, frame and screenshot limits are fixed here; only the event count
                // comes from the caller.
                _maximumMeasureCount    = 300;
                _framesPerMeasure       = 60;
                _maximumScreenshotCount = 10;

                _maximumEventCount      = maximumEventCount;

                CreateClient();
                // If Configure leaves CurrentClient null, Init throws and the API stays
                // uninitialized.
                if (_client == null)
                {
                    throw new InvalidOperationException("Initialization failed: CurrentClient is null after Configure.");
                }

                _client.SendEventsToAnalytics = sendEventsToAnalytics;
            }
            else
            {
                throw new InvalidOperationException("Client already exists.");
            }
        }

        public void LogEvent(UserReportEventLevel level, string message)
        {
            RequireInit();

            // An empty message throws rather than logging a blank event.
            if (string.IsNullOrEmpty(message))
            {
                throw new ArgumentNullOrEmptyException(nameof(message), message);
            }

            _client.LogEvent(level, message);
        }

        public void LogException(Exception exception)
        {
            RequireInit();

            _client.LogException(exception);
        }

        public void UpdateMetrics()
        {
            RequireInit();

            // The updater is created on the first call and reset on later calls, so every call
            // runs the same instance again through the coroutine runner.
            if (_updater == null)
            {
                _updater = new UnityUserReportingUpdater();
            }
            else
            {
                _updater.Reset();
            }

            _coroutineRunner.InvokeCoroutine(_updater);
        }

        public void SendReport(DiagnosticReportType type        , 
                               string               summary     ,
                               DidComplete          handler     = null                                     ,
                               IList<UserReportNamedValue> metadata    = null, 
                               IList<UserReportNamedValue> fields      = null, 
                               string               hashTag     = null)
        {
            RequireInit();
            
            // IsDefined rejects values cast from integers outside the enum, such as
            // (DiagnosticReportType)99. None is rejected explicitly, so only a real report type
            // can be sent.
            if (!Enum.IsDefined(typeof(DiagnosticReportType), type) || type == DiagnosticReportType.None)
            {
                throw new InvalidEnumArgumentException(nameof(DiagnosticReportType), (int)type, typeof(DiagnosticReportType));
            }

            if (string.IsNullOrEmpty(summary))
            {
                throw new ArgumentNullOrEmptyException(nameof(summary), summary);
            }

            // A second send would overwrite the fields that the pending callbacks read, so it
            // throws until OnSendBugReport clears the flag.
            if (_isSendingReport)
            {
                throw new InvalidOperationException("Sending report in process.");
            }

            _curType          = type;
            _curSummary       = summary;

            _curHashTag       = hashTag;
            _curMetadata      = metadata;
            _curFields        = fields;
            _curSendHandler   = handler;

            // The flag is raised before the client call, so a SendReport made before
            // OnSendBugReport runs throws.
            _isSendingReport  = true;

            _client.CreateUserReport(OnCreateBugReport);
        }

        public void TakeScreenshot(int maximumWidth, int maximumHeight)
        {
            RequireInit();

            // The result goes to OnTakeScreenshotResult, which only checks it for empty data.
            _client.TakeScreenshot(maximumWidth, maximumHeight, OnTakeScreenshotResult);
        }

        protected override void DoManagedDispose()
        {
            _coroutineRunner      = null;
            _applicationManager   = null;

            _client               = null;

            _curSummary           = null;
            _curHashTag           = null;
            _curMetadata          = null;
            _curFields            = null;
            _curType              = DiagnosticReportType.None;
            _curSendHandler       = null;

            _isSendingReport      = false;

            _maximumEventCount    = 0;
            _maximumMeasureCount  = 0;
            _framesPerMeasure     = 0;
            _maximumScreenshotCount = 0;
        }

        /// <summary>
        /// Guard shared by every public operation except Init.
        /// </summary>
        private void RequireInit()
        {
            if (!isInitialized)
            {
                throw new InvalidOperationException("API is not initialized.");
            }
        }

        private void CreateClient()
        {
            // Configure always receives the stored limits, so reconfiguring after a send keeps the
            // same limits.
            UnityUserReporting.Configure(new UserReportingClientConfiguration(_maximumEventCount, _maximumMeasureCount, _framesPerMeasure, _maximumScreenshotCount));

            _client = UnityUserReporting.CurrentClient;
        }

        private void OnCreateBugReport(UserReport report)
        {
            var summaryBuffer = new StringBuilder();

            // With hashTag "crash" and summary "Stuck on map", the report summary becomes "#crash
            // Stuck on map"; without a tag it is the summary alone.
            if (!string.IsNullOrEmpty(_curHashTag))
            {
                summaryBuffer.Append("#");
                summaryBuffer.Append(_curHashTag);
                summaryBuffer.Append(" ");
            }

            summaryBuffer.Append(_curSummary);
            report.Summary = summaryBuffer.ToString();

            // Optional metadata goes to the report's device metadata and optional fields to its
            // fields; null lists are skipped.
            if (_curMetadata != null)
            {
                report.DeviceMetadata.AddRange(_curMetadata);
            }

            if (_curFields != null)
            {
                report.Fields.AddRange(_curFields);
            }

            // Дополнительные метаданные
            report.Dimensions.Add(new UserReportNamedValue(DIMENSION_TYPE    , _curType.ToString()));
            // Version and platform are read from the application manager when the report is
            // filled, next to the report type added above.
            report.Dimensions.Add(new UserReportNamedValue(DIMENSION_VERSION , _applicationManager.version));
            report.Dimensions.Add(new UserReportNamedValue(DIMENSION_PLATFORM, _applicationManager.platform.ToString()));

            // The send outcome arrives in OnSendBugReport, which finishes the report.
            _client.SendUserReport(report, OnSendBugReport);
        }

        private void OnSendBugReport(bool success, UserReport report)
        {
            // The handler is copied before the fields are cleared, and the sending flag drops
            // before it is invoked, so the handler itself may start the next SendReport.
            var handler = _curSendHandler;

            _curSummary     = null;
            _curHashTag     = null;
            _curMetadata    = null;
            _curFields      = null;
            _curType        = DiagnosticReportType.None;
            _curSendHandler = null;

            _isSendingReport = false;

            // Reconfigures reporting with the stored limits and re-reads CurrentClient into
            // _client for later calls.
            CreateClient();

            if (handler != null)
            {
                // Success gives a Result with a null error; failure carries the
                // SEND_BUG_REPORT_FAILED code with a localized message.
                var error  = success ? null : new Error(DiagnosticErrorCode.domain, DiagnosticErrorCode.SEND_BUG_REPORT_FAILED, "Send report failed", Localization.Generated.Lang.diagnosticErrorSendBugReportFailedMsg.ToString());
                var result = new Result(error);

                handler.Invoke(result);
            }
        }

        private void OnTakeScreenshotResult(UserReportScreenshot reportScreenshot)
        {
            // An empty screenshot only produces a warning; no error reaches the caller.
            if (string.IsNullOrEmpty(reportScreenshot.DataBase64))
            {
                ULog.Warn("Can't take screenshot: empty data");
            }
        }

        /// <summary>
        /// The Conditional attribute drops calls to this method unless the LOG_ENABLED_EXT symbol
        /// is defined. When calls are kept, output still depends on the Diagnostic section being
        /// enabled in LogUtil.
        /// </summary>
        [Conditional("LOG_ENABLED_EXT")]
        private void Trace(string message)
        {
            Logging.LogUtil.Trace(Logging.LogSection.Diagnostic, $"{nameof(UnityUserReportApi)} - {message}");
        }
    }
}
