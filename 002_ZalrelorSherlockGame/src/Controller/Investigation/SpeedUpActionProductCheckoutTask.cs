/*
 * Completes a purchased speed-up of a mission action's timer: it tells the game server and, on
 * success, applies the speed-up locally. Setup stores the transaction uid and passes the product
 * to the base class. DoExecute validates the product's target action and sends the server request.
 * OnSpeedUpTimer applies the result through the investigation controller and ends the task.
 */
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.SpeedUpActionTimer;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Investigation {
  public class SpeedUpActionProductCheckoutTask :
    PurchaseCheckoutTaskBase<ISpeedUpActionTimerProduct> {
    private IInvestigationController _investigationController;
    private IGameService _gameService;
    private string _transactionUid;

    public SpeedUpActionProductCheckoutTask(
        [NotNull] IInvestigationController investigationController,
        [NotNull] IGameService gameService) {
      if (investigationController == null) {
        throw new ArgumentNullException("investigationController");
      }
      if (gameService == null) {
        throw new ArgumentNullException("gameService");
      }

      _investigationController = investigationController;
      _gameService = gameService;
    }

    protected override string errorDomain {
      get {
        return InvestigationErrorCode.domain;
      }
    }

    /// <summary>
    /// Only null is rejected here. The transaction uid is sent unchanged with the server request.
    /// </summary>
    public void Setup([NotNull] ISpeedUpActionTimerProduct product,
                      [NotNull] string transactionUid) {
      if (product == null) {
        throw new ArgumentNullException("product");
      }
      if (transactionUid == null) {
        throw new ArgumentNullException("transactionUid");
      }

      _transactionUid = transactionUid;
      SetupComplete(product);
    }

    protected override void DoExecute() {
      // When setup is incomplete, the check itself is what fails the task, so nothing more is done
      // here.
      if (!CheckIsSetupCompletedOrFail()) {
        return;
      }

      // _product comes from the base class. Its target is the action whose timer is to be sped up.
      var action = _product.target;
      if (action != null && action.parent != null) {
        if (action.timer != null) {
          // Only a running action can be sped up. One that has not started or has already
          // completed fails with code 24.
          if (action.isStarted && !action.isCompleted) {
            var mission = action.parent;
            // The server identifies the action by mission number and the action's index within
            // that mission.
            _gameService.SpeedUpTimer(
              mission.num, mission.GetActionIndex(action),
              _transactionUid, OnSpeedUpTimer);
          }
          else {
            FailWith(24, "Mission action should be started and not completed",
                     Lang.investigationErrorIncorrectMissionActionStateMsg);
          }
        }
        else {
          FailWith(23, "Mission action timer is not defiend",
                   Lang.investigationErrorMissionActionTimerIsNotDefinedMsg);
        }
      }
      else {
        // The message names the missing part. With no action it reads "Target is invalid. Action
        // is not defined"; with an action but no parent mission it reads "Target is invalid.
        // Mission for action is not defined".
        FailWith(
          22, "Target is invalid. " +
          (action == null ? "Action" : "Mission for action") +
          " is not defined", Lang.investigationErrorMissionActionIsNotDefinedMsg);
      }
    }

    protected override void DoInterrupt() {
    }

    protected override void DoManagedDispose() {
      _investigationController = null;
      _gameService = null;
      _transactionUid = null;
    }

    private void OnSpeedUpTimer(
        IResult<IInvestigationLogEntry> res) {
      // A reply that arrives after the task has stopped working is dropped without changing
      // anything.
      if (!isWorkingPhase) {
        return;
      }
      if (res.error == null) {
        // The local timer is sped up only after the server has accepted the request, and the
        // acquisition is marked as purchased.
        _investigationController.SpeedUpTimer(_product.target, ItemAcquireContext.Purchased);
        Succeed();
      }
      else {
        FailWith(32, "Speed Up request failed",
                 Lang.investigationErrorSpeedUpRequestFailedMsg, res.error);
      }
    }
  }
}
