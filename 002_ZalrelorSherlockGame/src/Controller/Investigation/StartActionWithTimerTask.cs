/*
 * Starts a mission action that runs on a timer, using two child tasks made by the investigation
 * task factory. The first applies the start to the investigation; once it succeeds, the second
 * starts the action's timer. The base class handles the server request and star spending before
 * StartAction is reached.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Investigation {
  public class StartActionWithTimerTask : StartActionTask {
    public StartActionWithTimerTask(
        [NotNull] IInputController inputController,
        [NotNull] ISceneSaveController sceneSaveController,
        [NotNull] IPlayerController playerController,
        [NotNull] IInvestigationTaskFactory factory,
        [NotNull] IGameService gameService,
        [NotNull] IInvestigation investigation,
        [NotNull] IMission mission,
        [NotNull] IMissionAction action) : base(
          inputController,
          sceneSaveController,
          playerController,
          factory,
          gameService,
          investigation,
          mission,
          action) {
      // Only WithTimer actions are accepted. Any other type throws at construction.
      if (action.type != MissionActionType.WithTimer) {
        throw new ArgumentException(
          "Must have type " + MissionActionType.WithTimer, "action");
      }
    }

    protected override bool CheckActionOrFail(IMissionAction action) {
      // An action that already has a timer, or whose timer has completed, was started before. It
      // fails with REPEATED_START_ACTION and the base class never sends the server request.
      if (action.timer != null || action.isTimerCompleted) {
        FailWith(InvestigationErrorCode.domain, InvestigationErrorCode.REPEATED_START_ACTION,
          "Repeated trying to start action: " + action,
                 Lang.investigationErrorRepeatedStartActionMsg);
        return false;
      }

      return base.CheckActionOrFail(action);
    }

    protected override void StartAction(IInvestigation investigation,
                                        IMission mission,
                                        IMissionAction action) {
      ITask<object> task = _factory.CreateActionWithTimerStartApply(
        investigation, mission, action);
      // The timer is not started here. OnApplyStart starts it only after the apply task succeeds.
      ExecuteChildTask(task, OnApplyStart);
    }

    protected override void DoInterrupt() {
    }

    protected override void DoManagedDispose() {
    }

    private void OnApplyStart(ITaskResult<ITask<object>, object> res) {
      // Results that arrive after the task has left its working phase are ignored.
      if (!isWorkingPhase) {
        return;
      }

      if (res.error == null) {
        ITask<object> task = _factory.CreateActionWithTimerStartTimer(_mission, _action);
        // This task completes with the timer task, using ACTION_START_TIMER_FAILED as the error
        // code if that task fails.
        ExecuteChildTaskAndComplete(
          task, InvestigationErrorCode.ACTION_START_TIMER_FAILED, GetErrorDesc("Failed start action timer"),
          Lang.investigationErrorStartTimerFiledMsg, null);
      }
      else {
        // When the apply step fails, no timer is started.
        FailWith(InvestigationErrorCode.ACTION_APPLY_FAILED, GetErrorDesc("Action apply sequence failed"),
                 Lang.investigationErrorActionApplyFailedMsg, res.error);
      }
    }
  }
}
