/*
 * Task that buys one product by id and stays running until the store reports the outcome.
 * DoExecute looks up the product, checks that it can be bought and hands this task's handlers to
 * IInAppApi.InitiatePurchase, where they queue behind other requests for the same product. A
 * successful purchase is left Pending in the store, and one coroutine step later the task calls
 * the game callback and then succeeds. Failures become either a user-cancel or a PURCHASE_FAILED
 * result. Interrupting or disposing the task stops that coroutine.
 */
namespace Zalrelor.Sherlock.Game.Controller.InAppPurchasing
{
	using System;
	using Zalrelor.Sherlock.Game.Component;
	using UnityEngine.Purchasing;
	using UnityCoreLib.Core.Exception;
	using UnityCoreLib.Task;
	using System.Collections;
	using JetBrains.Annotations;
	using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
	using Zalrelor.Sherlock.Support.Attribute;

	public class InAppPurchaseTask : InAppTask
	{
		private string 						_productId;
		private Action<Product> 			_onInAppPurchased;
		private ICoroutineRunner 			_coroutineRunner;
		/// <summary>
		/// Handle of the coroutine started by OnProcessPurchase; it is null before then and after
		/// InterruptRoutine.
		/// </summary>
		private ICoroutine 					_routine;
		
		public void Setup([NotNull] IInAppApi 			inAppApi, 
			              [NotNull] ICoroutineRunner    coroutineRunner, 
			              [NotNull] [NotEmpty] string				productId, 
			              [NotNull] Action<Product> 	onInAppPurchased)
		{
			if (coroutineRunner == null)
				throw new ArgumentNullException("coroutineRunner");
			if (string.IsNullOrEmpty(productId))
				throw new ArgumentNullOrEmptyException("productId", productId);
			if (onInAppPurchased == null)
				throw new ArgumentNullException("onInAppPurchased");

			_coroutineRunner = coroutineRunner;
			_productId = productId;
			_onInAppPurchased = onInAppPurchased;
			
			SetupComplete(inAppApi);
		}

		protected override void DoExecute()
		{
			if (!CheckIsSetupCompletedOrFail() || !CheckIsInitializedOrFail())
				return;

			Product product;
			// Lookup errors become a PURCHASE_FAILED result instead of escaping DoExecute.
			try
			{
				product = _inAppApi.GetProduct(_productId);
			}
			catch (Exception exception)
			{
				FailWithException(InAppErrorCode.PURCHASE_FAILED,
				                  "Exception during purchase.",
				                  Lang.inAppErrorPurchaseFailedMsg, 
				                  exception);
				return;
			}
			if (product != null)
			{
				if (product.availableToPurchase)
				{
					InitiatePurchase(product);
				}
				else FailWith(InAppErrorCode.PRODUCT_NOT_AVAILABLE,
				              "Product not available for purchase",
				              Lang.inAppErrorProductNotAvailableForPurchaseMsg);
			}
			else FailWith(InAppErrorCode.PRODUCT_NOT_FOUND,
			              "Product not found",
			              Lang.inAppErrorProductNotFoundMsg);
		}

		protected override void DoInterrupt()
		{
			InterruptRoutine();
		}

		protected override void DoManagedDispose()
		{
			InterruptRoutine();
			_onInAppPurchased = null;
			_coroutineRunner = null;
			_productId = null;
		}

		/// <summary>
		/// Returning Pending leaves the transaction unconfirmed; it is completed later through
		/// ConfirmPendingPurchase.
		/// </summary>
		private PurchaseProcessingResult OnProcessPurchase(PurchaseEventArgs e)
		{
			_routine = _coroutineRunner.InvokeCoroutine(WaitAndComplete(e.purchasedProduct));
			return PurchaseProcessingResult.Pending;
		}

		/// <summary>
		/// If the task is interrupted before the step after the yield, neither the callback nor
		/// Succeed runs.
		/// </summary>
		private IEnumerator WaitAndComplete(Product product)
		{
			yield return null;
			
			_onInAppPurchased(product);
			
			Succeed();
		}

		private void OnPurchaseFailed(Product product, PurchaseFailureReason error, string description)
		{
			// When InAppApi's queue for this product is full, it reports reason Unknown, so that
			// case lands in the default branch as PURCHASE_FAILED.
			switch (error)
			{
				case PurchaseFailureReason.UserCancelled:
					FailByUserCancel("User cancelled purchase",
						Lang.inAppErrorPurchaseCancelledMsg, null);
					break;
				default:
					FailWithUnityIapError(InAppErrorCode.PURCHASE_FAILED,
					              "Can't purchase product " + product.definition.id + " with error code " + error + " and description: " + description,
					              Lang.inAppErrorPurchaseFailedMsg,
					              error);
					break;
			}
			
		}

		private void InitiatePurchase(Product product)
		{
			try
			{
				_inAppApi.InitiatePurchase(
					product, 
					new OnInAppProcessPurchaseHandler(OnProcessPurchase), 
					new OnInAppPurchaseFailedHandler(OnPurchaseFailed));
			}
			catch (Exception exception)
			{
				FailWithException(InAppErrorCode.PURCHASE_FAILED,
				                  "Exception during purchase.",
				                  Lang.inAppErrorPurchaseFailedMsg, 
				                  exception);
			}
		}

		/// <summary>
		/// Does nothing when no coroutine was started, so both DoInterrupt and DoManagedDispose can
		/// call it.
		/// </summary>
		private void InterruptRoutine()
		{
			if (_routine != null)
			{
				_coroutineRunner.InterruptCoroutine(_routine);
				_routine = null;
			}
		}
	}
}
