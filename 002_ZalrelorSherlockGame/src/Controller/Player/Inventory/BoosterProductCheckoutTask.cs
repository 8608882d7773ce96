/*
 * Checkout task run for a bought booster product. It credits the product's booster type and count
 * to the inventory through the inventory controller and succeeds at once. Errors are reported
 * under the inventory error domain.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Item;

namespace Zalrelor.Sherlock.Game.Controller.Player.Inventory
{
	/// <summary>
	/// Задача покупки бустеров.
	/// </summary>
	public class BoosterProductCheckoutTask : PurchaseCheckoutTaskBase<IBoosterProduct>
	{
		private IInventoryController _inventoryController;
	
		public BoosterProductCheckoutTask([NotNull]IInventoryController inventoryController,
			[NotNull]IBoosterProduct product) : base(product)
		{
			if (inventoryController == null)
			{
				throw new ArgumentNullException("inventoryController");
			}
			
			_inventoryController = inventoryController;
		}

		protected override string errorDomain
		{
			get
			{
				return InventoryErrorCode.domain;
			}
		}
		
		//-----------------------------------------
		// Protected Methods
		//-----------------------------------------

		protected override void DoExecute()
		{
			BoosterType type = _product.type;
			// The work is synchronous: AddBoosters either updates the inventory or throws for a
			// non-positive count, and Succeed follows directly, so DoInterrupt has nothing to
			// stop.
			_inventoryController.AddBoosters(type, _product.count, ItemAcquireContext.Purchased);
			Succeed();
		}

		protected override void DoInterrupt()
		{
		}

		protected override void DoManagedDispose()
		{
			_inventoryController = null;
		}
	}
}
