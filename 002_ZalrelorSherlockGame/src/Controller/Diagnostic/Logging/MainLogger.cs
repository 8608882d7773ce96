/*
 * Extends DebugLogger so that each warning and error it handles is also forwarded to the
 * diagnostic controller and reported to analytics. The base handling runs first, then the
 * diagnostic controller, then the analytics call. A failing analytics call is caught and only
 * written to the Unity console, so it does not interrupt logging.
 */
using Zalrelor.Sherlock.Debug;
using Zalrelor.Sherlock.Game.Controller.Analytics;

namespace Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging
{
    public class MainLogger : DebugLogger
    {
        private readonly IDiagnosticController _diagnosticController;

        public MainLogger(IDiagnosticController diagnosticController)
        {
            _diagnosticController = diagnosticController;
        }

        protected override void WarningOccur(string message)
        {
            base.WarningOccur(message);

            _diagnosticController.LogWarning(message);

            try
            {
                SAnalytics.app.WarningOccur();
            }
            catch (System.Exception ex)
            {
                UnityEngine.Debug.LogWarning($"Analytics send failed: {ex}");
            }
        }

        protected override void ErrorOccur(string message, bool fatal)
        {
            base.ErrorOccur(message, fatal);

            var errorDescription = message;
            // Fatal errors get a "[FATAL] " prefix in both the error log and the error
            // notification sent to the diagnostic controller.
            if (fatal)
            {
                errorDescription = $"[FATAL] {errorDescription}";
            }

            _diagnosticController.LogError(errorDescription);
            _diagnosticController.ErrorOccur(errorDescription);

            try
            {
                SAnalytics.app.ErrorOccur(fatal);
            }
            catch (System.Exception ex)
            {
                UnityEngine.Debug.LogWarning($"Analytics send failed: {ex}");
            }
        }
    }
}
