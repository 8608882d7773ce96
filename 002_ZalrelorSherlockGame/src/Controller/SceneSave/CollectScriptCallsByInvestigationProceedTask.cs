/*
 * Rebuilds an investigation's progress as a list of script function calls that can be replayed to
 * restore a scene. Setup supplies the investigation. Execution then loads the chapter's main
 * script text through the resource controller as a child task. When that load finishes, the
 * investigation's log entries are walked in order, and each recognised entry becomes a function
 * name built by InvestigationESFuncNameGenerator. The task succeeds with the script text and the
 * call names together, or fails with LOAD_SCRIPT_FAILED if the load reports an error.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using JetBrains.Annotations;

using Zalrelor.UnityCoreLib.Task;
using Zalrelor.UnityCoreLib.Core.Logger;

using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.SceneSave.Restore;

namespace Zalrelor.Sherlock.Game.Controller.SceneSave
{
    public class CollectScriptCallsByInvestigationProceedTask : TaskBase<InvestigationScriptRestoreCallsData>
    {
        #region Fields

        private IResourceController _resourceController;
        private IInvestigation _investigation;

        #endregion

        #region Constructor

        public CollectScriptCallsByInvestigationProceedTask(
            [NotNull] IResourceController resourceController
        )
        {
            if (resourceController == null)
            {
                throw new ArgumentNullException(nameof(resourceController));
            }

            _resourceController = resourceController;
        }

        #endregion

        #region Properties

        protected override string errorDomain
        {
            get { return SceneSaveErrorCode.domain; }
        }

        protected override LogSection defaultLogSection
        {
            get { return LogSection.SceneSave; }
        }

        #endregion

        #region Public members
        
        /// <summary>
        /// Must run before the task executes, because DoExecute fails the task unless SetupComplete
        /// has been called here. The investigation is read again later, in the load callback.
        /// </summary>
        public void Setup([NotNull] IInvestigation investigation)
        {
            _investigation = investigation;
            SetupComplete();
        }

        #endregion

        #region Protected members

        protected override void DoExecute()
        {
            if (!CheckIsSetupCompletedOrFail())
            {
                return;
            }

            var chapter = _investigation.chapter;

            // The script is chosen only by the chapter's season and number, so investigations in
            // the same chapter load the same main script.
            var asset = Asset.MainScript(chapter.season, chapter.num);
            var scriptLoaderTask = _resourceController.CreateLoadResource<string>(asset);

            // Control continues in OnScriptsLoaderCompleted once the child load task finishes,
            // whether it succeeded or failed.
            ExecuteChildTask(scriptLoaderTask, OnScriptsLoaderCompleted);
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _resourceController = null;
            _investigation = null;
        }

        #endregion

        #region Private members

        /// <summary>
        /// Turns the loaded script and the investigation log into the task result. Calls are
        /// appended in log order, so replaying them follows the order in which the events were
        /// recorded.
        /// </summary>
        private void OnScriptsLoaderCompleted(ITaskResult<ITask<IResource<string>>, IResource<string>> r)
        {
            // A result that arrives after the task has left its working phase is ignored, and
            // neither succeeds nor fails the task.
            if (!isWorkingPhase)
            {
                return;
            }

            if (r.error != null)
            {
                FailWith(
                    SceneSaveErrorCode.LOAD_SCRIPT_FAILED,
                    "Load script failed",
                    Lang.sceneSaveErrorEntityRestoreFailedMsg,
                    r.error
                );
                return;
            }

            // A null script body becomes an empty string, so the result's script is never null.
            var script = r.data.data ?? string.Empty;
            var logEntries = _investigation.LogEntries;
            var calls = new List<string>();

            // Example: the entries InvestigationStarted, ActionStarted (mission 1, action 0) and
            // ActionCompleted (mission 1, action 0) on a Simple action give two calls: the start
            // call and the simple-action call for mission 1, action 0. ActionStarted adds nothing.
            for (var i = 0; i < logEntries.Count; i++)
            {
                var item = logEntries[i];
                var logEntryType = item.logEntryType;

                // Each handled case ends with continue, so only entry types outside this switch
                // reach the error log below. InvestigationCompleted is skipped without adding a
                // call.
                switch (logEntryType)
                {
                    case InvestigationLogEntryType.InvestigationCompleted:
                        continue;
                    case InvestigationLogEntryType.InvestigationStarted:
                        calls.Add(InvestigationESFuncNameGenerator.GetStartInvestigation());
                        continue;
                    case InvestigationLogEntryType.ActionStarted:
                    case InvestigationLogEntryType.ActionCompleted:
                    case InvestigationLogEntryType.ActionTimerUp:
                    case InvestigationLogEntryType.TimerStarted:
                        var action = GetAction(item);
                        if (action == null)
                        {
                            continue;
                        }

                        CreateCall(calls, item, action);
                        continue;
                }

                // Unknown entry types are logged and dropped, and the task still succeeds.
                ULog.Error($"Unhandler log type <{item.logEntryType}> for restore scene by script");
            }

            Succeed(new InvestigationScriptRestoreCallsData { script = script, calls = calls });
        }

        /// <summary>
        /// Appends at most one call name for an action log entry, chosen by the entry type and, for
        /// completions, by the action type. A timer start counts only for a WithTimer action; for
        /// other action types it adds nothing.
        /// </summary>
        private void CreateCall(IList<string> calls, IInvestigationLogEntry logEntry, IMissionAction action)
        {
            var missionNum = logEntry.mission;
            var actionIndex = logEntry.actionIndex;

            switch (logEntry.logEntryType)
            {
                case InvestigationLogEntryType.TimerStarted:
                    if (action.type != MissionActionType.WithTimer)
                    {
                        break;
                    }

                    calls.Add(InvestigationESFuncNameGenerator.GetApplyActionWithTimerStart(missionNum, actionIndex));

                    break;
                case InvestigationLogEntryType.ActionTimerUp:
                    calls.Add(InvestigationESFuncNameGenerator.GetApplyActionWithTimerTimeUp(missionNum, actionIndex));
                    break;
                case InvestigationLogEntryType.ActionCompleted:
                    // Each action type maps to its own generator function for a completion. Types
                    // other than Simple and WithTimer are logged and add no call.
                    switch (action.type)
                    {
                        case MissionActionType.Simple:
                            calls.Add(InvestigationESFuncNameGenerator.GetApplySimpleAction(missionNum, actionIndex));
                            break;
                        case MissionActionType.WithTimer:
                            calls.Add(InvestigationESFuncNameGenerator.GetApplyActionWithTimerCompleted(missionNum,
                                actionIndex));
                            break;
                        default:
                            ULog.Error($"Unhandled action type <{action.type}> for call");
                            break;
                    }
                    break;
                case InvestigationLogEntryType.ActionStarted:
                    break;
                default:
                    ULog.Error($"Unhandled action log entry type: {logEntry.logEntryType}");
                    break;
            }
        }

        /// <summary>
        /// Resolves the mission action that an entry refers to. Returns null, so the caller skips
        /// the entry, when the mission or action is absent or when the action is neither started
        /// nor completed.
        /// </summary>
        private IMissionAction GetAction(IInvestigationLogEntry logEntry)
        {
            // The null-conditional gives null when no mission has this number.
            var action = _investigation.GetMissionByNum(logEntry.mission)?.actions[logEntry.actionIndex];

            if (action == null)
            {
                ULog.Error(
                    $"Action with index <{logEntry.actionIndex}> of mission with num <{logEntry.mission}> not exist");
                return null;
            }

            // A log entry for an action that the investigation marks as neither started nor
            // completed is logged and ignored.
            if (!action.isStarted && !action.isCompleted)
            {
                ULog.Error(
                    $"Action with index <{logEntry.actionIndex}> of mission with num <{logEntry.mission}> has log entry but not started");
                return null;
            }

            return action;
        }

        #endregion
    }
}
