/*
 * Owns the player's booster inventory. It fills an inventory model with one zero-count item per
 * booster type, adds and removes boosters while reporting each change to analytics, and acts as
 * the checkout handler for booster purchases. Setup stores its collaborators, fills any inventory
 * already assigned, registers itself with the purchase controller for booster items and marks
 * setup complete. An inventory assigned later through the property is filled at once. Checkout and
 * kit-loading tasks come from the inventory task factory, and the booster checkout task calls
 * AddBoosters on the controller it was given.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Purchase;

namespace Zalrelor.Sherlock.Game.Controller.Player.Inventory
{
	public class InventoryController : Controller, IInventoryController
	{
		//-----------------------------------------
		// Private vars
		//-----------------------------------------
		private IOptionsController _optionsController;
		private IPurchaseController _purchaseController;
		private IAnalyticsController _analyticsController;
		private IPlayerFactory _playerFactory;
		private IPlayerInventory _inventory;
		private IInventoryTaskFactory _inventoryFactory;

		//-----------------------------------------
		// Public Properties
		//-----------------------------------------
		public IPlayerInventory inventory
		{
			get
			{
				return _inventory;
			}
			set
			{
				// The comparison is by reference, so assigning the same instance again does not
				// rebuild its booster items. Before setup completes, the model is only stored;
				// Setup fills it later.
				if ((object)_inventory != (object)value)
				{
					_inventory = value;
					if (isSetupCompeted)
					{
						SetupInventory(_inventory);
					}
				}
			}
		}
		
		protected override Diagnostic.Logging.LogSection defaultLogSection
		{
			get
			{
				return Diagnostic.Logging.LogSection.Player;
			}
		}

		//-----------------------------------------
		// Public
		//-----------------------------------------
		public void Setup(IOptionsController optionsController,
			IPurchaseController purchaseController,
			IAnalyticsController analyticsController,
			IPlayerFactory playerFactory,
			IInventoryTaskFactory inventoryFactory)
		{
			if (optionsController == null)
			{
				throw new ArgumentNullException("optionsController");
			}

			if (purchaseController == null)
			{
				throw new ArgumentNullException("purchaseController");
			}
			
			if (analyticsController == null)
			{
				throw new ArgumentNullException("analyticsController");
			}
			
			if (playerFactory == null)
			{
				throw new ArgumentNullException("playerFactory");
			}
			
			if (inventoryFactory == null)
			{
				throw new ArgumentNullException("inventoryFactory");
			}

			_optionsController = optionsController;
			_playerFactory = playerFactory;
			_purchaseController = purchaseController;
			_analyticsController = analyticsController;
			_inventoryFactory = inventoryFactory;
			
			// Covers an inventory assigned before Setup, because the property setter skips filling
			// until setup is complete.
			if (inventory != null)
			{
				SetupInventory(inventory);
			}
			
			// Registers this controller for booster purchase items; CreatePurchaseCheckout below
			// takes the matching IBoosterProduct type.
			_purchaseController.RegisterCheckout<IBoosterProduct>(PurchaseItemType.Booster, this);

			SetupComplete();
		}
		
		public void SpendBooster(BoosterType boosterType, ItemSpendContext context)
		{
			// Without an inventory the call does nothing. Exactly one booster is spent per call: a
			// count of 3 becomes 2 after analytics is told. At 0, an error is logged and the count
			// stays.
			if (_inventory != null)
			{
				IInventoryItem<BoosterType, IBoosterProduct> ibo = _inventory.GetBooster(boosterType);
				int currentCount = ibo.count;
				if (currentCount > 0)
				{
					const int spentBoosterCount = 1;
					_analyticsController.SpentBooster(boosterType, spentBoosterCount, context);
					ibo.SetCount(currentCount - spentBoosterCount);
				}
				else
				{
					Zalrelor.UnityCoreLib.Core.Logger.ULog.Error("Boosters are not enough to write-off.");
				}
			}
		}
		
		public void AddBoosters(BoosterType boosterType, int count, ItemAcquireContext context)
		{
			if (count <= 0)
			{
				throw new ArgumentOutOfRangeException("count", count, "Should be greater than zero.");
			}
			
			// The count is validated before the inventory check, so a non-positive count throws
			// even with no inventory. Adding 2 to an item holding 1 leaves it at 3, with analytics
			// notified first.
			if (_inventory != null)
			{
				_analyticsController.AcquireBooster(boosterType, count, context);
				IInventoryItem ibo = _inventory.GetBooster(boosterType);
				ibo.SetCount(ibo.count + count);
			}
		}

		public UnityCoreLib.Task.ITask<object> CreatePurchaseCheckout(IBoosterProduct purchaseable,
			string transactionUid)
		{
			if (purchaseable == null)
			{
				throw new ArgumentNullException("purchaseable");
			}

			// Guards against use before Setup, which is the only place the task factory is
			// assigned.
			CheckIsSetupCompleted();
			
			return _inventoryFactory.CreateBoosterProductCheckout(purchaseable);
		}

		public UnityCoreLib.Task.ITask<object> CreateLoadKitMovesProductWithIconsTask()
		{
			return _inventoryFactory.CreateLoadKitMovesProductWithIconsTask();
		}

		protected override void DoManagedDispose()
		{
			_playerFactory = null;
			_optionsController = null;
			_purchaseController = null;
			_analyticsController = null;
			_inventory = null;
			_inventoryFactory = null;
		}

		private void SetupInventory(IPlayerInventory model)
		{
			// Добавляем все бустеры из списка
			BoosterType[] boosterTypes = (BoosterType[])Enum.GetValues(typeof(BoosterType));
			int boosterTypeCount = boosterTypes.Length;
			// The array is one slot shorter than the enum because None is skipped below, and j
			// advances only for real types. An enum of None plus four types yields four items,
			// each created with count 0.
			IInventoryItem<BoosterType, IBoosterProduct>[] boosters = new IInventoryItem<BoosterType, IBoosterProduct>[boosterTypeCount - 1];
			
			int j = 0;
			var playerFactory = _playerFactory;
			for (int i = 0; i < boosterTypeCount; i++)
			{
				BoosterType boosterType = boosterTypes[i];
				// Нулевой бустер не используем
				if (boosterType != BoosterType.None)
				{
					IInventoryItem<BoosterType, IBoosterProduct> booster = playerFactory.CreateInventoryBooster(boosterType, 0);
					boosters[j++] = booster;
				}
			}
			
			model.Setup(boosters);
		}
	}
}
