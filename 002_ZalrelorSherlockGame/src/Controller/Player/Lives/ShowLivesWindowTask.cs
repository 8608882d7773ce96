/*
 * Shows the lives window and wires its two buttons to purchases of the restore-lives and
 * unlimited-lives products. After construction, Setup must supply the window and the player's
 * lives model. Preparation loads restore-lives products as the required step and adds the
 * unlimited-lives load as an optional step. Window setup reads both products from storage and
 * fails if the restore product is missing, while a missing unlimited product is passed to the
 * window as null. Button callbacks are added at window setup and removed on completion.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Window.Lives;

namespace Zalrelor.Sherlock.Game.Controller.Player.Lives
{
	public class ShowLivesWindowTask : ShowWindowTask<IUILivesWindow, object>
	{
		private IProductStorageController _productStorageController;
		private IPurchaseController _purchaseController;
		private IPlayerLives _playerLives;

		public ShowLivesWindowTask([NotNull]IWindowController windowController,
			[NotNull]IAudioController audioController,
			[NotNull]IProductStorageController productStorageController,
			[NotNull]IPurchaseController purchaseController,
			[NotNull]IUIAnimationFactory uiAnimationFactory) : base(windowController,
			audioController,
			uiAnimationFactory)
		{
			if (productStorageController == null)
			{
				throw new ArgumentNullException("productStorageController");
			}

			if (purchaseController == null)
			{
				throw new ArgumentNullException("purchaseController");
			}

			_productStorageController = productStorageController;
			_purchaseController = purchaseController;
		}

		public override CoverMode coverMode
		{
			get
			{
				return CoverMode.Partial;
			}
		}
		
		protected override string errorDomain
		{
			get
			{
				return WindowErrorCode.domain;
			}
		}

		protected override LogSection defaultLogSection
		{
			get
			{
				return LogSection.Player;
			}
		}

		public void Setup([NotNull]IUILivesWindow window,
			[NotNull]IPlayerLives playerLives)
		{
			// Only playerLives is checked here; the window goes to the base class through
			// SetupComplete.
			if (playerLives == null)
			{
				throw new ArgumentNullException("playerLives");
			}
			
			_playerLives = playerLives;
			SetupComplete(window);
		}

		protected override ITask<object> CreatePrepareTask()
		{
			TaskSequence sequence = new TaskSequence();
			// Restore-lives products are the required load; DoSetupWindow fails the window without
			// them.
			sequence.Add(_productStorageController.CreateLoadProducts<IRestoreLivesProduct>(PurchaseItemType.RestoreLives));
			
			return sequence;
		}

		protected override void OptionalPrepare(ITaskSequence<ITask<object>> sequence)
		{
			base.OptionalPrepare(sequence);
			
			// Added after the base class's optional steps; DoSetupWindow accepts this product
			// being absent.
			sequence.Add(_productStorageController.CreateLoadProducts<IUnlimitedLivesProduct>(PurchaseItemType.UnlimitedLives));
		}

		protected override void DoSetupWindow()
		{
			IUnlimitedLivesProduct unlimProduct = _productStorageController.GetProduct<IUnlimitedLivesProduct>(PurchaseItemType.UnlimitedLives);
			IRestoreLivesProduct restoreProduct = _productStorageController.GetProduct<IRestoreLivesProduct>(PurchaseItemType.RestoreLives);
			
			WindowExtTrace("DoSetupWindow: unlimProduct: " + unlimProduct + ", restoreProduct: " + restoreProduct);
			
			// Only the restore product is required; the unlimited product may be null here and is
			// passed on as is.
			if (restoreProduct != null)
			{
				_window.Setup(_playerLives, restoreProduct, unlimProduct);
				// Callbacks are registered only on this success path; OnComplete removes them
				// again.
				_window.restoreTrigger.AddTriggerCallback(OnRestoreButtonClicked);
				_window.unlimTrigger.AddTriggerCallback(OnUnlimButtonClicked);
			}
			else
			{
				FailByDataNotLoadedWindow("Unlimited lives product is not loaded.");
			}
		}
		
		protected override void OnComplete()
		{
			// Callbacks are removed before base completion so button presses cannot start
			// purchases once the window is done.
			_window.restoreTrigger.RemoveTriggerCallback(OnRestoreButtonClicked);
			_window.unlimTrigger.RemoveTriggerCallback(OnUnlimButtonClicked);
			base.OnComplete();
		}

		protected override void DoManagedDispose()
		{
			_productStorageController = null;
			_purchaseController = null;
			_playerLives = null;
		}

		private void OnRestoreButtonClicked(ITrigger trigger)
		{
			PurchaseItemType purchaseItemType = PurchaseItemType.RestoreLives;
			// The product is looked up again at click time rather than cached; if it is missing,
			// only a warning is logged and no purchase starts.
			IRestoreLivesProduct product = _productStorageController.GetProduct<IRestoreLivesProduct>(purchaseItemType);
			if (product != null)
			{
				_purchaseController.Purchase<IRestoreLivesProduct>(product);
			}
			else
			{
				ULog.Warn(LogUtil.CreateMessage("Product " + purchaseItemType + " is null.", "ShowLivesWindowTask", "OnRestoreButtonClicked"));
			}
		}

		private void OnUnlimButtonClicked(ITrigger trigger)
		{
			PurchaseItemType purchaseItemType = PurchaseItemType.UnlimitedLives;
			// Same lookup-then-purchase as the restore button, for the unlimited-lives product,
			// which can be absent since its load is optional.
			IUnlimitedLivesProduct product = _productStorageController.GetProduct<IUnlimitedLivesProduct>(purchaseItemType);
			if (product != null)
			{
				_purchaseController.Purchase<IUnlimitedLivesProduct>(product);
			}
			else
			{
				ULog.Warn(LogUtil.CreateMessage("Product " + purchaseItemType + " is null.", "ShowLivesWindowTask", "OnUnlimButtonClicked"));
			}
		}
	}
}
