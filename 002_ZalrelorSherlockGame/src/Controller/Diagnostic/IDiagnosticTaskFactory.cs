/*
 * Declares the diagnostic tasks: initialization, sending a typed report, and showing the bug
 * reporting window.
 */
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Diagnostic;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Diagnostic
{
	public interface IDiagnosticTaskFactory : IFactory
    {
        [NotNull]
        ITask<object> CreateInit();

        /// <summary>
        /// The summary must be non-empty. The screenshot flag is required, and hashTag defaults to
        /// null.
        /// </summary>
        [NotNull]
        ITask<object> CreateSendReport(DiagnosticReportType type, [NotNull, NotEmpty] string summary, bool sendScreenshot, string hashTag=null);

        /// <summary>
        /// The parameters match IDiagnosticController.ShowUserReportWindow, plus the window to
        /// show.
        /// </summary>
        ITask<object> CreateShowBugReporting(
            [NotNull] IUIBugReportingWindow window,
            [NotNull, NotEmpty]string message,
            bool sendScreenshot,
            DiagnosticSendSpace sendSpace);
    }
}
