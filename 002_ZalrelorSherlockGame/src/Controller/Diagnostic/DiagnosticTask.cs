/*
 * Base class for diagnostic tasks. It gives every subclass the diagnostic error domain and log
 * section, plus a helper that fails the task with API_NOT_INITIALIZED and returns false when the
 * API isn't initialized, so DoExecute can return at once.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Diagnostic
{
    public abstract class DiagnosticTask : TaskBase
    {
        /// <summary>
        /// Returns true when the caller may go on; on false the task has already failed and the
        /// caller should only return.
        /// </summary>
        protected bool CheckIfApiIsInitOrFail([NotNull] IDiagnosticApi api)
        {
            if (api.isInitialized)
                return true;

            FailWith(DiagnosticErrorCode.API_NOT_INITIALIZED,
                "API is not initialized",
                Lang.diagnosticErrorApiNotInitializedMsg);
            return false;
        }

        protected override string errorDomain
        {
            get { return DiagnosticErrorCode.domain; }
        }

        protected override LogSection defaultLogSection
        {
            get { return LogSection.Diagnostic; }
        }
    }
}
