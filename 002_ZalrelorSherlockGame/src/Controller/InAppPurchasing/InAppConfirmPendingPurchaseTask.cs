/*
 * Task that completes a purchase left Pending: it looks up the product by id and hands it to
 * IInAppApi.ConfirmPendingPurchase, which may also start the next queued purchase of that product.
 * It finishes synchronously in DoExecute, succeeding after the confirm or failing with
 * PRODUCT_NOT_FOUND when the lookup yields null. It needs setup and an initialized API first.
 */
namespace Zalrelor.Sherlock.Game.Controller.InAppPurchasing
{
	using JetBrains.Annotations;
	using Zalrelor.Sherlock.Support.Attribute;
	using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
	using UnityCoreLib.Core.Exception;

	public class InAppConfirmPendingPurchaseTask : InAppTask
	{
		private string _productId;
		
		public void Setup([NotNull] IInAppApi inAppApi, [NotNull][NotEmpty] string productId)
		{
			if (string.IsNullOrEmpty(productId))
				throw new ArgumentNullOrEmptyException("productId", productId);
			
			_productId = productId;

			SetupComplete(inAppApi);
		}

		protected override void DoExecute()
		{
			if (!CheckIsSetupCompletedOrFail() || !CheckIsInitializedOrFail())
				return;

			var product = _inAppApi.GetProduct(_productId);
			if (product != null)
			{
				_inAppApi.ConfirmPendingPurchase(product);
				Succeed();
			}
			else FailWith(InAppErrorCode.PRODUCT_NOT_FOUND,
			              "Product not found",
			              Lang.inAppErrorProductNotFoundMsg);
		}

		protected override void DoInterrupt() {}

		protected override void DoManagedDispose()
		{
			_productId = null;
		}
	}
}
