/*
 * Shows the bug-reporting window and turns its send button into a user report. Setup stores the
 * message, screenshot flag and send space, and hands the window to the ShowWindowTask base.
 * DoSetupWindow subscribes to the window's send trigger, and OnComplete removes that subscription.
 * A click sends the report through the diagnostic controller with the typed description and email,
 * then closes the window.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Window.Diagnostic;
using Localization = Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Diagnostic
{
    public class ShowBugReportingWindowTask : ShowWindowTask<IUIBugReportingWindow>
    {
        private IDiagnosticController _diagnosticController;
        private string                _message;
        private bool                  _sendScreenshot;
        private DiagnosticSendSpace   _sendSpace;

        public ShowBugReportingWindowTask([NotNull] IDiagnosticController diagnosticController
            , [NotNull] IWindowController windowController
            , [NotNull] IAudioController audioController
            , [NotNull] IUIAnimationFactory uiAnimationFactory) : base(windowController, audioController, uiAnimationFactory)
        {
            if (diagnosticController == null)
            {
                throw new System.ArgumentNullException(nameof(diagnosticController));
            }

            _diagnosticController = diagnosticController;
        }

        protected override string errorDomain
        {
            get
            {
                return DiagnosticErrorCode.domain;
            }
        }

        protected override LogSection defaultLogSection
        {
            get
            {
                return LogSection.Diagnostic;
            }
        }

        /// <summary>
        /// Only the message is validated here; a null or empty message throws before any field is
        /// stored.
        /// </summary>
        public void Setup([NotNull] IUIBugReportingWindow window                        , 
                          [NotNull, NotEmpty]string       message                       ,
                          bool                            sendScreenshot                ,
                          DiagnosticSendSpace             sendSpace)
        {
            if (string.IsNullOrEmpty(message))
            {
                throw new ArgumentNullOrEmptyException(nameof(message), message);
            }

            _message        = message;
            _sendScreenshot = sendScreenshot;
            _sendSpace      = sendSpace;

            SetupComplete(window);
        }

        protected override UnityCoreLib.Task.ITask<object> CreatePrepareTask()
        {
            // No preparation task is supplied for this window.
            return null;
        }

        protected override void DoSetupWindow()
        {
            // Without a send trigger on the window nothing subscribes, so the report can't be sent
            // from it.
            _window.sendTrigger?.AddTriggerCallback(OnSendButtonClicked);
        }

        protected override void OnComplete()
        {
            // Removing the callback on completion means later triggers no longer reach this task.
            _window.sendTrigger?.RemoveTriggerCallback(OnSendButtonClicked);
        }

        protected override void DoManagedDispose()
        {
            _diagnosticController = null;
            _message              = null;
            _sendScreenshot       = false;
        }

        private void OnSendButtonClicked(ITrigger trigger)
        {
            // Clicks that arrive outside the working phase are ignored.
            if (!isWorkingPhase)
            {
                return;
            }

            var description = _window.descriptionInput?.text;
            // An empty description shows a localized error alert and returns without closing, so
            // the user can fill it in and press send again.
            if (string.IsNullOrEmpty(description))
            {
                _windowController.ShowErrorAlert(Localization.Generated.Lang.bugReportInputDescription.ToString(), true);

                return;
            }

            // The email is optional; a null or empty value is passed on as is.
            var email = _window.emailInput?.text;

            _diagnosticController.UserReport(_message, _sendScreenshot, _sendSpace, description, email);

            // The window closes only after the report has been handed to the diagnostic
            // controller.
            Close();
        }
    }
}
