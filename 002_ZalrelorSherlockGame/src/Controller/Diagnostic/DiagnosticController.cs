/*
 * Collects log events, error reports and user reports and passes them to a diagnostic API once
 * that API is initialized. Setup stores the dependencies and creates a send queue that starts
 * paused. The task from CreateInit must then run: on success, OnInitComplete replays the buffered
 * log events, registers for per-frame updates and resumes the queue. Until then, LogError and
 * LogWarning buffer their events and SendReport only adds tasks to the paused queue. ErrorOccur
 * records at most one pending message. Update sends that message as a report after logging
 * gameplay history, then calls UpdateMetrics every frame.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay.History;
using Zalrelor.Sherlock.Game.View.UI.Window.Diagnostic;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using UnityEngine.Assertions;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Unity.Cloud.UserReporting;

namespace Zalrelor.Sherlock.Game.Controller.Diagnostic
{
    public class DiagnosticController : Controller, IUpdatable, IDiagnosticController
    {
        private IGameplayHistoryController _gameplayHistoryController;
        private IWindowController _windowController;
        private IUpdateManager _updateManager;

        [DisposeMode(DisposeModeType.Required)]
        private IDiagnosticModelFactory _modelFactory;

        [DisposeMode(DisposeModeType.Required)]
        private IDiagnosticTaskFactory _taskFactory;

        [DisposeMode(DisposeModeType.Required)]
        private IDiagnosticApi _api;

        /// <summary>
        /// Log events that arrive before the API is ready, kept in arrival order; the list is
        /// created on first use and released by OnInitComplete once it has been replayed.
        /// </summary>
        private List<Tuple<UserReportEventLevel, string>> _waiting;
        /// <summary>
        /// Pending error message: when non-null, a report is sent on the next Update; any
        /// ErrorOccur call made while it is set is dropped.
        /// </summary>
        private string _errorToSend;
        /// <summary>
        /// Holds the send-report tasks; it stays paused from Setup until init succeeds, so reports
        /// made earlier wait instead of failing with API_NOT_INITIALIZED.
        /// </summary>
        private ITaskQueue _sendQueue;
        /// <summary>
        /// Created by the first ShowUserReportWindow call, reused after that, and disposed with the
        /// controller.
        /// </summary>
        private IUIBugReportingWindow _bugReportingWindow;

        protected override LogSection defaultLogSection
        {
            get { return LogSection.Diagnostic; }
        }

        /// <summary>
        /// Every argument must be non-null or ArgumentNullException is thrown; this must run before
        /// CreateInit, which checks that setup has completed.
        /// </summary>
        public void Setup(IGameplayHistoryController gameplayHistoryController, IWindowController windowController, IUpdateManager updateManager,
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] IDiagnosticModelFactory modelFactory, [NotNull] IDiagnosticTaskFactory taskFactory,
            [NotNull] IDiagnosticApi api
        ) {
            if (gameplayHistoryController == null)
                throw new ArgumentNullException("gameplayHistoryController");
            if (windowController == null) 
                throw new ArgumentNullException(nameof(windowController));
            if (updateManager == null) 
                throw new ArgumentNullException("updateManager");
            if (commonTaskFactory == null)
                throw new ArgumentNullException("commonTaskFactory");
            if (modelFactory == null)
                throw new ArgumentNullException("modelFactory");
            if (taskFactory == null)
                throw new ArgumentNullException("taskFactory");
            if (api == null)
                throw new ArgumentNullException("api");

            _updateManager = updateManager;
            _gameplayHistoryController = gameplayHistoryController;
            _windowController = windowController;

            SetCommonTaskFactory(commonTaskFactory);
            _modelFactory = modelFactory;
            _taskFactory = taskFactory;
            _api = api;
            _sendQueue = commonTaskFactory.CreateQueue();
            // Paused until OnInitComplete sees a successful init; if init fails, queued reports
            // are never sent.
            _sendQueue.Pause();
            _sendQueue.AddChildCompleteHandler(OnSendTaskComplete);

            SetupComplete();
        }

        /// <summary>
        /// Returns the init task without running it, so the caller decides when it executes;
        /// OnInitComplete is attached to its completion.
        /// </summary>
        public ITask<object> CreateInit()
        {
            CheckIsSetupCompleted();
            var task = _taskFactory.CreateInit();
            task.AddOnCompleteCallback(OnInitComplete);
            return task;
        }

        public void LogError(string message)
        {
            LogMessage(UserReportEventLevel.Error, message);
        }

        public void LogWarning(string message)
        {
            LogMessage(UserReportEventLevel.Warning, message);
        }

        public void ErrorOccur([NotNull] [NotEmpty] string message)
        {
            if (string.IsNullOrEmpty(message))
                throw new ArgumentNullOrEmptyException(nameof(message), message);

            // Only the first error stays pending until Update clears it; the send itself is
            // deferred to Update.
            if (_errorToSend == null)
                _errorToSend = message;
        }

        public void UserReport([NotNull] [NotEmpty] string message, bool sendScreenshot,
            DiagnosticSendSpace sendSpace, string description = null, string email = null
        ) {
            if (string.IsNullOrEmpty(message))
                throw new ArgumentNullOrEmptyException(nameof(message), message);

            // Example: description "Crash", empty email, sendSpace A, message "m" give "User sent
            // report:\nCrash\nEmail: <Empty>\nFrom: A\nInfo:\nm"; a null description formats as an
            // empty line.
            var summary = "User sent report:\n{0}\nEmail: <{1}>\nFrom: {2}\nInfo:\n{3}";
            summary = string.Format(summary, description, string.IsNullOrEmpty(email) ? 
                "Empty" : email, sendSpace.ToString(), message);

            SendReport(DiagnosticReportType.UserReport, summary, sendScreenshot);
        }

        public void ShowUserReportWindow([NotNull] [NotEmpty] string message, 
            bool sendScreenshot, DiagnosticSendSpace sendSpace
        ) {
            if (string.IsNullOrEmpty(message))
                throw new ArgumentNullOrEmptyException(nameof(message), message);

            // The window is created lazily from the bug-reporting prefab and kept for later calls.
            if (_bugReportingWindow == null) {
                _bugReportingWindow = _windowController.CreateWindow<IUIBugReportingWindow>(_windowController.prefabProvider.bugReporting);
            }

            var task = _taskFactory.CreateShowBugReporting(_bugReportingWindow, message, sendScreenshot, sendSpace);
            ExecuteTask(task);
        }

        /// <summary>
        /// Called only after OnInitComplete has registered this controller, so the API is
        /// initialized whenever this runs.
        /// </summary>
        public void Update() {
            if (_errorToSend != null) {
                _gameplayHistoryController.LogHistory();
                
                SendReport(DiagnosticReportType.ErrorOccur, _errorToSend);
                // Cleared after the report is queued, so each recorded error is sent once and a
                // later ErrorOccur can record a new one.
                _errorToSend = null;
            }

            _api.UpdateMetrics();
        }

        protected override void DoManagedDispose() {
            _gameplayHistoryController = null;
            _windowController = null;
            
            // The queue is aborted first so no queued send runs against the factories and API
            // disposed below.
            if (_sendQueue != null) {
                _sendQueue.Abort();
                _sendQueue = null;
            }

            _errorToSend = null;

            if (_updateManager != null) {
                _updateManager.CancelUpdate(this);
                _updateManager = null;
            }
            
            if (_modelFactory != null)
            {
                _modelFactory.Dispose();
                _modelFactory = null;
            }

            if (_taskFactory != null)
            {
                _taskFactory.Dispose();
                _taskFactory = null;
            }

            if (_api != null)
            {
                _api.Dispose();
                _api = null;
            }

            if (_waiting != null)
            {
                _waiting.Clear();
                _waiting = null;
            }

            if (_bugReportingWindow != null) {
                _bugReportingWindow.Dispose();
                _bugReportingWindow = null;
            }
        }

        private void LogMessage(UserReportEventLevel level,
            [NotNull, NotEmpty]string message
        ) {
            if (string.IsNullOrEmpty(message))
                throw new ArgumentNullOrEmptyException(nameof(message), message);

            // Until the API reports that it is initialized, events are buffered for OnInitComplete
            // to replay.
            if (_api == null || !_api.isInitialized)
            {
                if (_waiting == null) _waiting = new List<Tuple<UserReportEventLevel, string>>();
                _waiting.Add(new Tuple<UserReportEventLevel, string>(level, message));
                return;
            }

            _api.LogEvent(level, message);
        }

        private void OnInitComplete(ITaskResult<ITask<object>, object> res)
        {
            var api = _api;

            // If init fails, nothing happens here: events stay buffered, the queue stays paused
            // and Update is never registered.
            if (res.error == null && api != null && api.isInitialized)
            {
                if (_waiting != null)
                {
                    // The field is nulled before the replay, so later LogMessage calls go straight
                    // to the API and the buffer is not kept after this point.
                    var waiting = _waiting;
                    _waiting = null;
                    for (int i = 0, c = waiting.Count; i < c; i++)
                    {
                        var tup = waiting[i];
                        api.LogEvent(tup.Item1, tup.Item2);
                    }
                }

                _updateManager.RegisterForUpdate(this);
                _sendQueue.Resume();
            }
        }

        private void SendReport(DiagnosticReportType type, [NotNull, NotEmpty] string summary,
            bool sendScreenshot = false
        ) {
            // The hash tag is always null for reports made through this controller; each task runs
            // only while the queue is resumed.
            _sendQueue.Add(_taskFactory
                .CreateSendReport(type, summary, sendScreenshot, null));
        }

        private void OnSendTaskComplete(ITaskResult<ITask<object>, object> res)
        {
            // A failed send is only logged as a warning; the report is not retried.
            if (res.error != null)
            {
                ULog.Warn("Send report failed: " + res.error);
            }

            if (res.error == null) {
                Trace("Diagnostic report did send.");
            }
        }
    }
}
