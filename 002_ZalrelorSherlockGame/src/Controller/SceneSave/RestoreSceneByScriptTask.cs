/*
 * Rebuilds the current location's state for an investigation in progress by replaying script
 * calls. Setup stores the investigation, and execution reads the current location uid and runs a
 * child task that collects the script and its list of function names. The task then builds a
 * restore API and a script runner, calls each function in order and checks that the script left
 * the API on the same location. After that it runs the API's setup-location task, registers for
 * updates once that succeeds, and succeeds on the next Update call, with OnComplete dropping the
 * registration. Investigations not in progress succeed at once without running any script.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.SceneSave;
using Zalrelor.Sherlock.Game.Model.SceneSave.Restore;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using MoonSharp.Interpreter;

namespace Zalrelor.Sherlock.Game.Controller.SceneSave
{
    public class RestoreSceneByScriptTask : TaskBase,
                                            IEmbeddedScriptApiFactory,
                                            IUpdatable
    {
        private IInvestigation _investigation;
        private string _locationUid;

        #region deps

        [NotNull] private IUpdateManager _updateManager;
        [NotNull] private ISceneSaveFactory _sceneSaveFactory;
        [NotNull] private ISceneSaveTaskFactory _sceneSaveTaskFactory;

        #endregion

        #region volatile data

        /// <summary>
        /// Created per run in OnCallCollectComplete, handed to the runner through CreateApi and
        /// force-disposed together with the task.
        /// </summary>
        private IEmbeddedScriptRestoreLocationApi _api;
        /// <summary>
        /// True only between a successful location setup and completion; Update and OnComplete both
        /// branch on it.
        /// </summary>
        private bool _waitForUpdate;

        #endregion

        public RestoreSceneByScriptTask([NotNull] IUpdateManager updateManager,
                                        [NotNull] ISceneSaveTaskFactory sceneSaveTaskFactory,
                                        [NotNull] ISceneSaveFactory sceneSaveFactory)
        {
            if (updateManager == null) throw new ArgumentNullException("updateManager");
            if (sceneSaveTaskFactory == null) throw new ArgumentNullException("sceneSaveTaskFactory");
            if (sceneSaveFactory == null) throw new ArgumentNullException("sceneSaveFactory");

            _updateManager = updateManager;
            _sceneSaveFactory = sceneSaveFactory;
            _sceneSaveTaskFactory = sceneSaveTaskFactory;
        }

        protected override string errorDomain
        {
            get { return SceneSaveErrorCode.domain; }
        }

        protected override LogSection defaultLogSection
        {
            get { return LogSection.SceneSave; }
        }

        public void Setup([NotNull] IInvestigation investigation)
        {
            if (investigation == null) throw new ArgumentNullException("investigation");

            _investigation = investigation;
            SetupComplete();
        }

        /// <summary>
        /// Returns whatever _api holds at call time, which is null until OnCallCollectComplete
        /// creates it; that is why _api is assigned before the runner is built.
        /// </summary>
        public IEmbeddedScriptApi CreateApi(ITaskSequence<object> sequence)
        {
            return _api;
        }

        public void Update()
        {
            // Succeeds on the first Update after registration, so completion comes one update tick
            // after the location setup finished.
            if (_waitForUpdate)
            {
                Trace("Succeed by Update");
                Succeed();
                return;
            }

            ULog.Warn("Update() when task is not wait for it.");
        }

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail())
            {
                return;
            }

            var investigation = _investigation;
            // A missing current location and a location without a uid both give null here, and
            // both end the task with LOCATION_UID_REQUIRED.
            _locationUid = investigation.currentLocation?.uid;

            if (_locationUid == null)
            {
                FailWith(SceneSaveErrorCode.LOCATION_UID_REQUIRED, "Location UID missed",
                         Lang.sceneSaveErrorEntityRestoreFailedMsg);
                return;
            }


            // Вызываем скрипт только если расследование началось
            if (investigation.state == InvestigationState.InProgress)
            {
                var collectScriptCallsTask =
                    _sceneSaveTaskFactory.CreateCollectScriptCallsByInvestigationProceed(investigation);

                ExecuteChildTask(collectScriptCallsTask, OnCallCollectComplete);
            }
            else
            {
                Succeed();
            }
        }

        protected override void OnComplete()
        {
            // Cancels the update registration only when one was made, then clears the flag so a
            // stray Update call only logs a warning.
            if (_waitForUpdate)
            {
                _updateManager.CancelUpdate(this);
            }

            _waitForUpdate = false;

            base.OnComplete();
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _investigation = null;

            _locationUid = null;

            // The task owns the restore API it created and force-disposes it; the injected
            // services are only dropped.
            _api?.ForceDispose();
            _api = null;

            _waitForUpdate = false;

            _updateManager = null;
            _sceneSaveFactory = null;
            _sceneSaveTaskFactory = null;
        }

        private void OnCallCollectComplete(ITaskResult<ITask<InvestigationScriptRestoreCallsData>,
              InvestigationScriptRestoreCallsData> r)
        {
            // Results that arrive while isWorkingPhase is false are dropped, so they cannot
            // succeed or fail the task.
            if (!isWorkingPhase) return;

            if (r.error == null)
            {
                var script = r.data.script;
                var calls = r.data.calls;

                _api = this._sceneSaveFactory.CreateRestoreLocationApi(_locationUid);
                var runner = _sceneSaveFactory.CreateRunner(this, script);

                // A null call list runs no functions but still goes on to the location check.
                // Calls run in list order, and the first failing one stops the task with earlier
                // calls already applied.
                if (calls != null)
                {
                    for (int i = 0, len = calls.Count; i < len; i++)
                    {
                        if (!CallFunction(runner, calls[i]))
                        {
                            return;
                        }
                    }
                }

                // The script must leave the API on the location being restored. For example,
                // restoring "hall" when the calls end on "street" fails with
                // LOCATION_RESTORE_FAILED and the message "Passed <hall>, current by script:
                // street".
                string currentLocationUid = _api.GetCurrentLocationUid();
                if (currentLocationUid == _locationUid)
                {
                    ExecuteChildTask(_api.CreateSetupLocationTask(), OnSetupLocationCompleted);
                    return;
                }

                FailWith(SceneSaveErrorCode.LOCATION_RESTORE_FAILED,
                         "Passed <" + _locationUid + ">, current by script: " + currentLocationUid,
                         Lang.sceneSaveErrorEntityRestoreFailedMsg);
            }
            else
            {
                FailWith(SceneSaveErrorCode.LOAD_SCRIPT_FAILED, "Load script failed",
                         Lang.sceneSaveErrorEntityRestoreFailedMsg, r.error);
            }
        }

        private void OnSetupLocationCompleted(ITaskResult<ITask<object>, object> res)
        {
            if (!isWorkingPhase) return;

            // Success is deferred: the flag and the registration make the next Update call
            // Succeed.
            if (res.error == null)
            {
                // Будем ждать update
                _waitForUpdate = true;
                this._updateManager.RegisterForUpdate(this);
            }
            else
            {
                FailWith(SceneSaveErrorCode.SETUP_LOCATION_RESTORE_FAILED,
                         "Setup location <" + _locationUid + "> failed",
                         Lang.sceneSaveErrorEntityRestoreFailedMsg, res.error);
            }
        }

        private bool CallFunction([NotNull] IEmbeddedScriptRunner runner, [NotNull] string funcName)
        {
            // Only a MoonSharp ScriptRuntimeException becomes SCRIPT_EXECUTION_FAILED; any other
            // exception from the runner propagates out of the callback. Returning false after
            // FailWith tells the calling loop to stop.
            try
            {
                runner.Call(funcName);
            }
            catch (ScriptRuntimeException scriptEx)
            {
                FailWith(SceneSaveErrorCode.SCRIPT_EXECUTION_FAILED,
                         "Script execution failed. Function \"" + funcName + "\" is likely missing. Exception: " +
                         scriptEx.Message,
                         Lang.investigationErrorRestoreFailedMsg);
                return false;
            }

            return true;
        }

        [System.Diagnostics.Conditional("DEBUG")]
        private void ExtTrace(string message)
        {
        }
    }
}
