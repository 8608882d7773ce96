/*
 * Asks the player to confirm buying a booster and then buys it. Setup stores the booster and its
 * product, DoExecute shows the confirmation through the game view controller, and the callback
 * calls the purchase controller only when the answer is accepted. The task succeeds whether the
 * offer is accepted or declined. It fails, with code 7, only when the confirmation itself reports
 * an error.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.UI {
	public class PurchaseBoosterTask : GameTaskBase {
		private IBoosterProduct _boosterProduct;
		private IPurchaseController _purchaseController;
		private IGameViewController _gameViewController;
		private IInventoryItem<BoosterType, IBoosterProduct> _booster;
		private ITask<AlertOption> _confirmTask;
		private IGameParams _gameParams;

		public PurchaseBoosterTask(
			[NotNull] IPurchaseController purchaseController,
			[NotNull] IGameViewController gameViewController
		) {
			if (purchaseController == null) {
				throw new ArgumentNullException(nameof(purchaseController));
			} else if (gameViewController == null) {
				throw new ArgumentNullException(nameof(gameViewController));
			}

			_purchaseController = purchaseController;
			_gameViewController = gameViewController;
		}

		/// <summary>
		/// A null product throws InvalidOperationException, since both the confirmation and the
		/// purchase need it. gameParams is stored without a check.
		/// </summary>
		public void Setup([NotNull] IInventoryItem<BoosterType, IBoosterProduct> booster, [NotNull] IGameParams gameParams) {
			if (booster == null) {
				throw new ArgumentNullException(nameof(booster));
			} else if (booster.product == null) {
				throw new InvalidOperationException("Product is required, but was null!");
			}

			_boosterProduct = booster.product;
			_booster = booster;
			_gameParams = gameParams;

			SetupComplete();
		}

		protected override void DoExecute() {
			// The confirmation is shown only after Setup has completed.
			if (CheckIsSetupCompletedOrFail()) {
				_confirmTask = _gameViewController.CreateShowBoosterPurchase(_boosterProduct, _gameParams);
				_confirmTask.Execute(OnPurchaseConfirmed);
			}
		}

		protected override void DoInterrupt() {
		}

		protected override void DoManagedDispose() {
			_booster = null;
			_boosterProduct = null;
			_purchaseController = null;
			_confirmTask = null;
			_gameParams = null;
			_gameViewController = null;
		}

		/// <summary>
		/// Purchase is called and Succeed follows right after, without using any result from the
		/// purchase call.
		/// </summary>
		private void OnPurchaseConfirmed(ITaskResult<ITask<AlertOption>, AlertOption> r) {
			var error = r.error;
			if (error == null) {
				if (r.data.IsAccepted()) {
					_purchaseController.Purchase(_boosterProduct);
				}

				Succeed();
			} else {
				FailWith(7, "Show purchase booster confirmation failed", Lang.gameErrorShowPurchaseBoosterConfirmationFailedMsg, error);
			}
		}
	}
}
