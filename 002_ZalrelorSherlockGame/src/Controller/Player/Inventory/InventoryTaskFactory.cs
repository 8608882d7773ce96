/*
 * Builds inventory tasks from collaborators fixed at construction. It makes booster checkout tasks
 * wired to the given inventory controller, and tasks that load extended move kit products with
 * their icons. Each call returns a new task. The factory keeps no other state and only drops its
 * references on dispose.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model.Booster;

namespace Zalrelor.Sherlock.Game.Controller.Player.Inventory
{
	public class InventoryTaskFactory : Factory, IInventoryTaskFactory
	{
		private IInventoryController _inventoryController;
		private IProductStorageController _productStorageController;
		private IResourceController _resourceController;
		
		public InventoryTaskFactory([NotNull]IInventoryController inventoryController,
			[NotNull]IProductStorageController productStorageController,
			[NotNull]IResourceController resourceController)
		{
			if (inventoryController == null)
			{
				throw new ArgumentNullException("inventoryController");
			}
			
			if (productStorageController == null)
			{
				throw new ArgumentNullException("productStorageController");
			}
			
			if (resourceController == null)
			{
				throw new ArgumentNullException("resourceController");
			}
			
			_inventoryController = inventoryController;
			_productStorageController = productStorageController;
			_resourceController = resourceController;
		}
		
		public UnityCoreLib.Task.ITask<object> CreateBoosterProductCheckout(IBoosterProduct product)
		{
			// A new task is made per purchase, so concurrent checkouts share no task state.
			return new BoosterProductCheckoutTask(_inventoryController,
				product);
		}
		
		public UnityCoreLib.Task.ITask<object> CreateLoadKitMovesProductWithIconsTask()
		{
			// After disposal these fields are null, so the task constructor would throw
			// ArgumentNullException.
			return new LoadKitMovesProductWithIconsTask(_productStorageController, _resourceController);
		}

		protected override void DoManagedDispose()
		{
			_inventoryController = null;
			_resourceController = null;
			_productStorageController = null;
		}
	}
}
