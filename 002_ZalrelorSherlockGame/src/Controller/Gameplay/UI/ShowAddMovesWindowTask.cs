/*
 * Shows the window offering extra moves for the current goals. Setup checks the goals and showNum
 * and hands the window to the base task. CreatePrepareTask loads the kit-of-moves products and the
 * goal icons. DoSetupWindow then picks a product by showNum, fills the window and subscribes to
 * the buy button, and OnComplete unsubscribes it. A click on buy goes straight to the purchase
 * controller.
 */
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Player.Inventory;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.KitOfMovesExtended;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Settings;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Raycast;
using Zalrelor.Sherlock.Game.View.UI.Window.Moves;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System.Collections.Generic;
using System;
using Zalrelor.Sherlock.Game.Model.Goal;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.UI {
	/// <summary>
	/// Задача для отображения окна с предложением покупки дополнительных
	/// ходов.
	/// </summary>
	public class ShowAddMovesWindowTask
	: ShowWindowTask<IUIAddMovesWindow, object> {
		// Initialized in setup:
		private IProductStorageController _productStorageController;
		private IIconLoaderFactory _iconLoaderFactory;
		private IInventoryController _inventoryController;
		private IPurchaseController _purchaseController;

		private IKitOfMovesExtendedProduct _product;
		private IReadOnlyList<IGoal> _goals;
		private int _showNum;
		private IUIButtonWithCost _buyButton;

		public ShowAddMovesWindowTask(
			[NotNull] IWindowController windowController,
			[NotNull] IAudioController audioController,
			[NotNull] IProductStorageController productStorageController,
			[NotNull] IInventoryController inventoryController,
			[NotNull] IPurchaseController purchaseController,
			[NotNull] IUIAnimationFactory uiAnimationFactory,
			[NotNull] IIconLoaderFactory iconLoaderFactory
		)
		: base(windowController, audioController, uiAnimationFactory) {
			if (productStorageController == null) {
				throw new System.ArgumentNullException(nameof(productStorageController));
			} else if (iconLoaderFactory == null) {
				throw new System.ArgumentNullException(nameof(iconLoaderFactory));
			} else if (inventoryController == null) {
				throw new System.ArgumentNullException(nameof(inventoryController));
			}

			_iconLoaderFactory = iconLoaderFactory;
			_productStorageController = productStorageController;
			_inventoryController = inventoryController;
			_purchaseController = purchaseController;
		}

		protected override LogSection defaultLogSection
			=> LogSection.Gameplay;

		/// <summary>
		/// Null or empty goals throw ArgumentNullOrEmptyException. showNum counts from one, so the
		/// first offer is 1.
		/// </summary>
		public void Setup([NotNull] IUIAddMovesWindow window, [NotNull] IReadOnlyList<IGoal> goals, int showNum) {
			if (goals == null || goals.Count == 0) {
				throw new ArgumentNullOrEmptyException(nameof(goals), goals);
			} else if (showNum < 1) {
				throw new System.ArgumentOutOfRangeException(nameof(showNum), $"{nameof(showNum)} less than one.");
			}

			_goals = goals;
			_showNum = showNum;

			SetupComplete(window);
		}

		protected override string errorDomain => GameErrorCode.domain;

		/// <summary>
		/// The product load is always the first step. Goal icons are added only when the loader
		/// returns a task.
		/// </summary>
		protected override ITask<object> CreatePrepareTask() {
			var task = new TaskSequence();
			
			task.Add(_inventoryController.CreateLoadKitMovesProductWithIconsTask());

			if (_goals != null) {
				var iconsTask = _iconLoaderFactory.CreateGoalIconsLoader(_goals);
				if (iconsTask != null) {
					task.Add(iconsTask);
				}
			}

			return task;
		}

		protected override void DoSetupWindow() {
			var products = _productStorageController.GetProducts<IKitOfMovesExtendedProduct>(PurchaseItemType.KitOfMovesExtended);
			// The index is clamped to the last product. For 3 products, showNum 1 gives index 0
			// and showNum 5 gives min(2, 4) = 2. With no products the index is -1, so _product is
			// null and the task fails with code 17.
			var productIndex = System.Math.Min(products.count - 1, _showNum - 1);
			_product = productIndex >= 0 ? products[productIndex] : null;

			if (_product != null) {
				_window.Setup(_product, _goals);

				// A window without a buy button fails the task with code 18.
				_buyButton = _window.buyButton;
				if (_buyButton != null) {
					_buyButton.AddTriggerCallback(OnBuyButtonClick);
				} else {
					FailWith(18, "Buy button not defined.", Lang.gameErrorShowAddMovesWindow);
				}
			} else {
				FailWith(17, "Moves product not found.", Lang.gameErrorShowAddMovesWindow);
			}
		}

		/// <summary>
		/// The base step runs first. _buyButton is null when the window setup failed early, hence
		/// the null-conditional.
		/// </summary>
		protected override void OnComplete() {
			base.OnComplete();
			_buyButton?.RemoveTriggerCallback(OnBuyButtonClick);
		}

		protected override void DoManagedDispose() {
			_productStorageController = null;
			_iconLoaderFactory = null;
			_inventoryController = null;
			_purchaseController = null;
			_goals = null;
			_buyButton = null;
		}

		/// <summary>
		/// No confirmation is shown here; every click calls Purchase with the product chosen in
		/// DoSetupWindow.
		/// </summary>
		private void OnBuyButtonClick(ITrigger trigger) {
			_purchaseController.Purchase(_product);
		}
	}
}
