/*
 * Builds diagnostic tasks. Each Create method resolves its task type from the dependency injection
 * container, passes the call's arguments to that task's Setup, and returns the configured task as
 * an ITask<object>.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.View.UI.Window.Diagnostic;

namespace Zalrelor.Sherlock.Game.Controller.Diagnostic
{
    public class DiagnosticTaskFactory : FactoryByDependencyInjection, IDiagnosticTaskFactory
    {
        public DiagnosticTaskFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
        {

        }

        /// <summary>
        /// The init task's Setup takes no arguments and is still called before the task is
        /// returned.
        /// </summary>
        public ITask<object> CreateInit()
        {
            var task = Resolve<DiagnosticInitTask>();

            task.Setup();

            return task;
        }

        public ITask<object> CreateSendReport(DiagnosticReportType type, string summary, bool sendScreenshot, string hashTag = null)
        {
            var task = Resolve<DiagnosticSendReportTask>();

            task.Setup(type, summary, sendScreenshot, hashTag);

            return task;
        }

        /// <summary>
        /// The message goes to ShowBugReportingWindowTask.Setup, which throws for a null or empty
        /// message, so a bad message fails here rather than when the task runs.
        /// </summary>
        public ITask<object> CreateShowBugReporting(IUIBugReportingWindow window, string message, bool sendScreenshot, DiagnosticSendSpace sendSpace)
        {
            var task = Resolve<ShowBugReportingWindowTask>();

            task.Setup(window, message, sendScreenshot, sendSpace);

            return task;
        }

        protected override void DoManagedDispose()
        {

        }
    }
}
