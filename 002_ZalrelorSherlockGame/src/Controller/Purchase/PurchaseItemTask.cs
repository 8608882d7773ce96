/*
 * Buys one ordered product by one of two routes, chosen by the currency of its price. For a coin
 * price, a child task first checks that the player has enough coins, then the shop service makes
 * the purchase, and then the coins are spent locally and the product is checked out with the
 * returned transaction uid. For a real-money price, the request goes straight to the purchase
 * service's store purchase. Each route ends in Succeed, a user-cancel failure, or a failure
 * carrying the service error.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Controller.Bank;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Response.Shop;
using Zalrelor.Sherlock.Game.Service.EndPoint.Purchase;
using Zalrelor.Sherlock.Game.Service.EndPoint.Shop;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Purchase
{
	/// <summary>
	/// Задача покупки.
	/// </summary>
	public class PurchaseItemTask<TProduct> : TaskBase
		where TProduct : class, Game.Model.Purchase.IProduct
	{
		private IPurchaseController _purchaseController;
		private IPurchaseService _purchaseService;
		private IShopService _shopService;
		private IPlayerController _playerController;

		/// <summary>
		/// The order being bought; only its product's purchase item (uid and price) is read.
		/// </summary>
		private IPurchaseOrder<TProduct> _order;

		/// <summary>
		/// Creates instance of <see cref="PurchaseItemTask{TProduct}"/>.
		/// </summary>
		public PurchaseItemTask(
			[JetBrains.Annotations.NotNull] IPurchaseController purchaseController,
			[JetBrains.Annotations.NotNull] IPlayerController playerController,
			[JetBrains.Annotations.NotNull] IPurchaseService purchaseService,
			[JetBrains.Annotations.NotNull] IShopService shopService,
			[JetBrains.Annotations.NotNull] Game.Model.Purchase.IPurchaseOrder<TProduct> order)
		{
			if (purchaseController == null)
				throw new ArgumentNullException(nameof(purchaseController));

			if (playerController == null)
				throw new ArgumentNullException(nameof(playerController));

			if (purchaseService == null)
				throw new ArgumentNullException(nameof(purchaseService));

			if (shopService == null)
				throw new ArgumentNullException(nameof(shopService));

			if (order == null)
				throw new ArgumentNullException(nameof(order));

			_purchaseController = purchaseController;
			_purchaseService = purchaseService;
			_playerController = playerController;
			_shopService = shopService;
			_order = order;
		}

		/// <inheritdoc/>
		protected override string errorDomain => PurchaseErrorCode.domain;

		/// <inheritdoc/>
		protected override LogSection defaultLogSection => LogSection.Purchase;

		/// <inheritdoc/>
		protected override void DoExecute()
		{
			var cs = _order.product.purchaseItem;
			var price = cs.price;

			// Any currency other than Coins or Real fails at once, without contacting a service.
			switch (price.currency.type)
			{
				case CurrencyType.Coins:
					// The coin price is cast to int for the balance check; the shop request is
					// made only after this check succeeds.
					this.ExecuteChildTask(_purchaseController.CreateCheckEnoughMoney((int)price.value),
						_ => OnCheckEnoughMoneyCompleted(_));
					break;
				case CurrencyType.Real:
					// Real-money purchases never touch the player's coins; the store result alone
					// decides success.
					_purchaseService.PurchaseProduct(cs.uid, OnCurrencyPurchaseProductCompleted);
					break;
				default:
					FailWith(5,
						$"Unhandler currency type: {cs.type}",
						Lang.purchaseErrorPurchaseFailedInvalidCurrencyTypeMsg);
					return;
			}
		}

		private void OnCheckEnoughMoneyCompleted(ITaskResult<ITask<object>, object> r)
		{
			if (r.error == null)
			{
				// Only the uid is sent to the shop; the amount spent later comes from the local
				// order's price.
				_shopService.PurchaseProduct(_order.product.purchaseItem.uid, OnPurchaseProductCompleted);
			}
			else
			{
				FailWith(1,
					$"Check Enough Money for product <{_order.product}> failed", Lang.purchaseErrorNotEnoughMoneyMsg, r.error);
			}
		}

		/// <inheritdoc/>
		protected override void DoInterrupt()
		{
		}

		/// <inheritdoc/>
		protected override void DoManagedDispose()
		{
			_order = null;
			_playerController = null;
			_shopService = null;
			_purchaseService = null;
			_purchaseController = null;
		}

		private void OnCurrencyPurchaseProductCompleted(IResult r)
		{
			if (r.error == null)
			{
				Succeed();
			}
			else
			{
				// An error in the task domain with code 2 is read as the user cancelling the store
				// purchase and is reported as a cancel, not a failure.
				if (r.error.domain == TaskErrorCode.domain && r.error.code == 2)
				{
					FailByUserCancel("User cancelled purchase",
						Lang.purchaseErrorRealPurchaseCancelledMsg);
				}
				else
				{
					FailWith(2, "Purchase by real currency is failed.",
						Lang.purchaseErrorRealPurchaseProductRequestFailedMsg, r.error);
				}
			}
		}

		private void OnPurchaseProductCompleted(IResult<PurchaseProductResponseData> r)
		{
			if (r.error == null)
			{
				// Coins are spent only after the shop request succeeds, before Checkout runs,
				// using the same price that was checked earlier.
				_playerController.SpendCoins((int)_order.product.purchaseItem.price.value, ItemSpendContext.Purchase);

				try
				{
					// Checkout needs the transaction uid from the shop response; an
					// InvalidOperationException from it fails the task, while other exceptions are
					// not caught here.
					_purchaseController.Checkout(_order.product, r.data.transactionUid);
				}
				catch (InvalidOperationException e)
				{
					var reason = $"Checkout product ({_order.product}) has been failed";
					ULog.Error($"{reason} due to error: " + e);
					FailWithException(4, reason, Lang.purchaseErrorProductCheckoutFailedPurchaseCheckoutNotFoundMsg, e);
					return;
				}

				Succeed();
			}
			else
			{
				FailWith(3, "Purchase by coins request failed",
					Lang.purchaseErrorCoinsPurchaseRequestFailedMsg, r.error);
			}
		}
	}
}
