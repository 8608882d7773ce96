/*
 * Loads the extended move kit products and attaches to each one a list of icon resources for its
 * boosters and combo bonuses. DoExecute starts a child task that loads the products. Its callback
 * walks the returned list and gives every non-null product a new icon list. For each icon, it
 * takes the resource handle from the resource controller and queues a load task only when that
 * handle has no data yet. The queued loads run as one child sequence, and the task completes
 * through that sequence, so icons already loaded add no work.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.KitOfMovesExtended;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Game.Model.Resources;

namespace Zalrelor.Sherlock.Game.Controller.Player.Inventory
{
	public class LoadKitMovesProductWithIconsTask : TaskBase<object>
	{
		private IProductStorageController _productStorageController;
		private IResourceController _resourceController;
		
		public LoadKitMovesProductWithIconsTask([NotNull]IProductStorageController productStorageController,
			[NotNull]IResourceController resourceController)
		{
			if (productStorageController == null)
			{
				throw new ArgumentNullException("productStorageController");
			}

			if (resourceController == null)
			{
				throw new ArgumentNullException("resourceController");
			}

			_productStorageController = productStorageController;
			_resourceController = resourceController;
		}

		protected override string errorDomain
		{
			get
			{
				return InventoryErrorCode.domain;
			}
		}

		protected override LogSection defaultLogSection
		{
			get
			{
				return LogSection.Player;
			}
		}

		//-----------------------------------------
		// Protected
		//-----------------------------------------

		protected override void DoExecute()
		{
			var task = _productStorageController.CreateLoadProducts<IKitOfMovesExtendedProduct>(PurchaseItemType.KitOfMovesExtended);
			// OnLoadProducts receives the product list once this child load finishes.
			ExecuteChildTask(task, OnLoadProducts);
		}

		protected override void DoManagedDispose()
		{
			_productStorageController = null;
			_resourceController = null;
		}

		protected override void DoInterrupt()
		{
		}

		private void OnLoadProducts(ITaskResult<ITask<IRemoteModelList<IKitOfMovesExtendedProduct>>, IRemoteModelList<IKitOfMovesExtendedProduct>> taskResult)
		{
			// The callback can arrive after the task was interrupted or ended; the result is then
			// ignored.
			if (!isWorkingPhase)
			{
				return;
			}
			
			if (taskResult.error == null)
			{
				TaskSequence sequence = new TaskSequence();
				int productCount;
				
				var kitOfMovesExtendedProducts = taskResult.data;
				// A null list is treated as empty: nothing is queued, but the empty sequence is
				// still executed below.
				if (kitOfMovesExtendedProducts != null)
				{
					productCount = kitOfMovesExtendedProducts.Count;
					// Walks the list from last to first; with 3 products the indices are 2, 1, 0.
					// Each product is handled on its own, so order does not change the outcome.
					while (productCount-- > 0)
					{
						IKitOfMovesExtendedProduct product = kitOfMovesExtendedProducts[productCount];
						if (product != null)
						{
							Model.Booster.BoosterType[] boosterTypes = product.listBoosterTypes;
							
							// Replaces any icon list the product had, so running the task again
							// does not duplicate icons. Booster icons come first, then combo
							// icons, each in the order of the product's arrays.
							product.icons = new ModelList<IResource<ISprite>>();

							if (boosterTypes != null)
							{
								for (int i = 0, cnt = boosterTypes.Length; i < cnt; i++)
								{
									var resAsset = Zalrelor.Sherlock.Game.Model.Resources.Asset.BoosterIcon(boosterTypes[i], ImageSize.Large);

									var resource = _resourceController.GetResource<ISprite>(resAsset);
									
									// Only sprites without data are queued for loading, but the
									// handle is added either way, so each listed type yields
									// exactly one icon entry.
									if (resource.data == null)
									{
										sequence.Add(_resourceController.CreateLoadResource<ISprite>(resAsset));
									}
									
									product.icons.Add(resource);
								}
							}

							ComboType[] bonusTypes = product.listBonusTypes;

							if (bonusTypes != null)
							{
								for (int i = 0, cnt = bonusTypes.Length; i < cnt; i++)
								{
									var resAsset = Zalrelor.Sherlock.Game.Model.Resources.Asset.ComboIcon(bonusTypes[i]);

									var resource = _resourceController.GetResource<ISprite>(resAsset);
									
									if (resource.data == null)
									{
										sequence.Add(_resourceController.CreateLoadResource<ISprite>(resAsset));
									}
									
									product.icons.Add(resource);
								}
							}
						}
					}
				}

				// Called in every success case, including an empty sequence, so completion depends
				// only on the queued icon loads.
				ExecuteChildTaskAndComplete(sequence);
			}
		}
	}
}
