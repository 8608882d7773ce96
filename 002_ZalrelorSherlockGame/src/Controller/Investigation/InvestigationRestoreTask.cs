/*
 * Brings the in-progress actions of an investigation back into play after Setup supplies that
 * investigation. For each available mission, an action that has started but not completed is
 * queued again. Simple actions are re-run. A timed action gets a start task only if it holds no
 * timer and its timer has not completed. NextChapter actions and other types are skipped. The
 * queued tasks run as one sequence. If the sequence fails, the task fails with RESTORE_FAILED. If
 * it succeeds, or if nothing was queued, a task places the timer markers on the location. An error
 * from that marker task is only logged, and the restore still succeeds.
 */
using System;

using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Model.Investigation;

namespace Zalrelor.Sherlock.Game.Controller.Investigation
{
    public class InvestigationRestoreTask : InvestigationTask
    {
        /// <summary>
        /// These references are cleared in DoManagedDispose.
        /// </summary>
        private IInvestigationTaskFactory _factory;
        private ICommonTaskFactory _commonTaskFactory;

        private IInvestigation _investigation;

        public InvestigationRestoreTask(IInvestigationTaskFactory factory,
            ICommonTaskFactory commonTaskFactory)
        {
            if (factory == null) throw new ArgumentNullException(nameof(factory));
            if (commonTaskFactory == null) throw new ArgumentNullException(nameof(commonTaskFactory));

            this._factory = factory;
            this._commonTaskFactory = commonTaskFactory;
        }

        /// <summary>
        /// This call is required before execution, because DoExecute goes ahead only when
        /// CheckIsSetupCompletedOrFail passes.
        /// </summary>
        public void Setup(IInvestigation investigation)
        {
            if (investigation == null) throw new ArgumentNullException(nameof(investigation));

            this._investigation = investigation;

            this.SetupComplete();
        }

        protected override void DoExecute()
        {
            if (this.CheckIsSetupCompletedOrFail())
            {
                var investigation = this._investigation;

                var availableMissions = investigation.GetAvailableMissions();
                var seq = this._commonTaskFactory.CreateSequence<object>();

                for (int i = 0, cnt = availableMissions.Count; i < cnt; ++i)
                {
                    var mission = availableMissions[i];
                    var action = mission.currentAction;
                    // Actions that are missing, not yet started or already completed have nothing
                    // to restore.
                    if (action != null && action.isStarted && !action.isCompleted)
                    {
                        switch (action.type)
                        {
                            case MissionActionType.NextChapter:
                                continue;
                            case MissionActionType.Simple:
                                seq.Add(this._factory.CreateSimpleAction(investigation, mission, action));
                                break;
                            case MissionActionType.WithTimer:
                                // A timed action that already holds a timer, or whose timer has
                                // completed, is left as it is.
                                if (action.timer == null && !action.isTimerCompleted)
                                        seq.Add(this._factory.CreateStartActionWithTimer(investigation, mission, action));
                                break;
                            default:
                                continue;
                        }
                    }
                }

                // An empty sequence is never handed to ExecuteChildTask, so it is disposed here
                // and the markers are created at once.
                if (seq.size > 0U)
                    this.ExecuteChildTask(seq, this.OnInvestigationRestored);
                else
                {
                    seq.Dispose();

                    this.CreateActionMarkers();
                }
            }
        }

        private void OnInvestigationRestored(ITaskResult<ITask<object>, object> taskResult)
        {
            // Results that arrive after the task has left its working phase are ignored.
            if (this.isWorkingPhase)
            {
                if (taskResult.error == null)
                    this.CreateActionMarkers();
                else
                {
                    this.FailWith(InvestigationErrorCode.RESTORE_FAILED,
                        $"Investigation restore sequence failed",
                        Lang.investigationErrorRestoreFailedMsg,
                        taskResult.error);
                }
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            this._factory = null;
            this._commonTaskFactory = null;

            this._investigation = null;
        }

        private void CreateActionMarkers()
        {
            var task = this._factory.CreateAddActionWithTimerMarkersOnLocation();
            this.ExecuteChildTask(task, this.OnMarkersCreated);
        }

        private void OnMarkersCreated(ITaskResult<ITask<object>, object> taskResult)
        {
            if (this.isWorkingPhase)
            {
                // A failure to place markers does not block the restore. It is logged, and the
                // task then succeeds anyway.
                if (taskResult.error != null)
                {
                    ULog.Error(taskResult.error.description);
                }

                this.Succeed();
            }
        }
    }
}
