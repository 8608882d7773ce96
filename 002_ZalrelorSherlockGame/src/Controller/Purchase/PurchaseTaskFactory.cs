/*
 * Builds purchase tasks from one set of controllers and services given at construction, so callers
 * supply only an order or a coin amount. CreatePurchase makes a PurchaseItemTask for an order, and
 * CreateCheckEnoughMoney makes a CheckEnoughMoneyTask for the current player.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Bank;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Service.EndPoint.Purchase;
using Zalrelor.Sherlock.Game.Service.EndPoint.Shop;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Purchase
{
	/// <summary>
	/// Фабрика задач покупки.
	/// </summary>
	public class PurchaseTaskFactory : Factory, IPurchaseTaskFactory
	{
		private IPurchaseController _purchaseController;
		private IPlayerController _playerController;
		private IBankController _bankController;
		private IPurchaseService _purchaseService;
		private IShopService _shopService;

		/// <summary>
		/// Создает экземпляр фабрики.
		/// </summary>
		public PurchaseTaskFactory(
			[JetBrains.Annotations.NotNull] IPurchaseController purchaseController,
			[JetBrains.Annotations.NotNull] IPlayerController playerController,
			[JetBrains.Annotations.NotNull] IBankController bankController,
			[JetBrains.Annotations.NotNull] IPurchaseService purchaseService,
			[JetBrains.Annotations.NotNull] IShopService shopService)
		{
			if (purchaseController == null)
				throw new ArgumentNullException(nameof(purchaseController));

			if (playerController == null)
				throw new ArgumentNullException(nameof(playerController));

			if (purchaseService == null)
				throw new ArgumentNullException(nameof(purchaseService));

			if (shopService == null)
				throw new ArgumentNullException(nameof(shopService));

			_purchaseController = purchaseController;
			_purchaseService = purchaseService;
			_playerController = playerController;
			_bankController = bankController;
			_shopService = shopService;
		}

		/// <inheritdoc/>
		public ITask<object> CreatePurchase<TProduct>(IPurchaseOrder<TProduct> order)
			where TProduct : class, IProduct
		{
			if (order == null)
				throw new ArgumentNullException(nameof(order));

			// Every task shares this factory's controller and service instances; after
			// DoManagedDispose they are null, and the PurchaseItemTask constructor throws
			// ArgumentNullException.
			return new PurchaseItemTask<TProduct>(_purchaseController, _playerController, _purchaseService, _shopService, order);
		}

		/// <inheritdoc/>
		public ITask<object> CreateCheckEnoughMoney(int needCoins)
		{
			// Zero is allowed and yields a check for no coins; only negative amounts throw.
			if (needCoins < 0)
				throw new ArgumentException($"{nameof(needCoins)} less than zero", nameof(needCoins));

			// The player is read from playerController.current when the task is created, not when
			// it runs.
			return new CheckEnoughMoneyTask(_bankController, _playerController.current, needCoins);
		}

		/// <inheritdoc/>
		protected override void DoManagedDispose()
		{
			_purchaseController = null;
			_playerController = null;
			_bankController = null;
			_purchaseService = null;
			_shopService = null;
		}
	}
}
