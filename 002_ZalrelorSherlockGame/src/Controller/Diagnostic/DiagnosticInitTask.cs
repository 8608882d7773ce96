/*
 * Initializes the diagnostic API. The task succeeds at once if the API is already initialized.
 * Otherwise it calls Init with a cache limit of 150 events and turns any exception into a failure
 * with API_INITIALIZATION_FAILED and a localized message.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Diagnostic
{
    public class DiagnosticInitTask : DiagnosticTask
    {
        private IDiagnosticApi _api;

        public DiagnosticInitTask(
            [NotNull] IDiagnosticApi api
        ) {
            if (api == null)
                throw new ArgumentNullException(nameof(api));

            _api = api;
        }

        /// <summary>
        /// Takes no parameters and only marks setup as complete, which must happen before the task
        /// can execute.
        /// </summary>
        public void Setup()
        {
            SetupComplete();
        }

        protected override void DoExecute()
        {
            if (_api.isInitialized) {
                Succeed();
                return;
            }
            
            const int MaxCachedEvents = 150;

            // Init runs synchronously inside DoExecute, so the task has succeeded or failed before
            // DoExecute returns.
            try
            {
                _api.Init(MaxCachedEvents, true);
            }
            catch (Exception ex)
            {
                FailWithException(DiagnosticErrorCode.API_INITIALIZATION_FAILED,
                    "Exception during api initialization",
                    Lang.diagnosticErrorApiInitializationFailedMsg, 
                    ex
                );
                return;
            }

            Succeed();
        }

        /// <summary>
        /// There is nothing to interrupt, because DoExecute finishes its work before it returns.
        /// </summary>
        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _api = null;
        }
    }
}
