/*
 * Base for tasks that start one mission action. If the action has not started, it asks the game
 * server to perform it, then spends the mission's star cost, starts the action locally and hands
 * over to the subclass's StartAction. An action that is already started skips the server request
 * and the spending and goes straight to StartAction. Subclasses can veto the start in
 * CheckActionOrFail, and must fail the task themselves when they do.
 */
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Investigation {
  public abstract class StartActionTask : MissionActionBaseTask {
    protected IPlayerController _playerController;
    protected IGameService _gameService;

    protected StartActionTask(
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
          factory,
          investigation,
          mission,
          action) {
      if (playerController == null) {
        throw new ArgumentNullException("playerController");
      }
      if (factory == null) {
        throw new ArgumentNullException("factory");
      }
      if (gameService == null) {
        throw new ArgumentNullException("gameService");
      }

      _playerController = playerController;
      _gameService = gameService;
    }

    protected override void DoExecute() {
      // A subclass that returns false is expected to have failed the task. If the task is still
      // executing, it is failed here with an unknown error so it cannot hang.
      if (CheckActionOrFail(_action)) {
        if (!_action.isStarted) {
          // The request carries the mission number, the action's index and the mission's star
          // cost. OnDoAction continues once the server answers.
          _gameService.DoAction(
            _mission.num,
            _mission.GetActionIndex(_action),
            _mission.actionCost,
            OnDoAction
          );
        }
        else {
          DoAction();
        }
      }
      else {
        if (isExecuting) {
          ULog.Error("Task " + this.GetType().Name +
                     " return false with CheckActionOrFail but task is still executing.");
          FailWith(InvestigationErrorCode.domain, InvestigationErrorCode.UNKNOWN, "Auto fail by check action",
                   Lang.unknownErrorMsg);
        }
      }
    }

    /// <summary>
    /// The default accepts every action. Overrides that return false must fail the task first.
    /// </summary>
    protected virtual bool CheckActionOrFail([NotNull] IMissionAction action) {
      return true;
    }

    /// <summary>
    /// Reached after the server accepts a new action, and directly for an already started action.
    /// The isStarted check keeps stars from being spent twice for the same action.
    /// </summary>
    protected void DoAction() {
      if (!_action.isStarted) {
        // Stars are spent before Start, both after the server accepted the action; a mission that
        // costs none (the prologue's next chapter) spends none.
        if (_mission.actionCost > 0) {
          _playerController.SpendStars(_mission.actionCost, ItemSpendContext.StartMissionAction);
        }
        _action.Start();
      }

      // Exceptions thrown by a subclass's StartAction become a START_ACTION_FAILED failure instead
      // of escaping the task.
      try {
        StartAction(_investigation, _mission, _action);
      } catch (Exception ex) {
        FailWithException(InvestigationErrorCode.START_ACTION_FAILED, GetErrorDesc("Start action failed."),
                          Lang.investigationErrorStartActionFailedMsg, ex);
      }
    }

    protected abstract void StartAction([NotNull] IInvestigation investigation,
                                        [NotNull] IMission mission,
                                        [NotNull] IMissionAction action);

    protected override void WillDispose() {
      base.WillDispose();

      _playerController = null;
      _gameService = null;
    }

    private void OnDoAction(IResult<IInvestigationLogEntry> res) {
      // A reply that arrives after the task has left its working phase is ignored.
      if (!isWorkingPhase) {
        return;
      }

      if (res.error == null) {
        // The server's log entry is added to the investigation before DoAction spends stars and
        // starts the action.
        _investigation.AddLogEntry(res.data);
        DoAction();
      }
      else {
        FailWith(InvestigationErrorCode.DO_ACTION_FAILED, GetErrorDesc("DoAction failed."),
                 Lang.investigationErrorDoActionFailedMsg, res.error);
      }
    }
  }
}
