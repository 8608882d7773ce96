/*
 * Task that asks the initialized store for more products and then returns their data. DoExecute
 * turns each entry's storeId and productType into a product definition and passes the set to
 * IInAppApi.FetchProducts. The task ends in one of the two callbacks, not in DoExecute. On success
 * it builds the result from the original list through the inherited FetchProductData; on failure
 * it fails with FETCH_FAILED and the store's reason.
 */
namespace Zalrelor.Sherlock.Game.Controller.InAppPurchasing
{
	using System.Collections.Generic;
	using UnityEngine.Purchasing;
	using UnityCoreLib.Core.Exception;
	using JetBrains.Annotations;
	using UnityCoreLib.Task;
	using Zalrelor.Sherlock.Game.Model.InAppProduct;
	using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

	public class InAppFetchProductsTask : InAppTask<IList<InAppProductData>>
	{
		private IList<InAppProductData> _productFetchList;
		
		public void Setup([NotNull] IInAppApi inAppApi, [NotNull] IList<InAppProductData> productFetchList)
		{
			// A null or empty list is rejected here, so the fetch set holds at least one
			// definition.
			if (productFetchList == null || productFetchList.Count == 0)
				throw new ArgumentNullOrEmptyException("productFetchList", productFetchList);
			
			_productFetchList = productFetchList;

			SetupComplete(inAppApi);
		}

		protected override void DoExecute()
		{
			if (!CheckIsSetupCompletedOrFail() || !CheckIsInitializedOrFail())
				return;

			HashSet<ProductDefinition> productsHashSet = new HashSet<ProductDefinition>();
			for (int index = 0, count = _productFetchList.Count; index != count; index++)
			{
				var fetchData = _productFetchList[index];
				productsHashSet.Add(new ProductDefinition(fetchData.storeId, fetchData.productType));
			}
			Trace("FetchProducts for " + productsHashSet.Count + " products");

			_inAppApi.FetchProducts(productsHashSet, OnFetchCompleted, OnFetchFailed);
		}

		protected override void DoInterrupt() {}

		protected override void DoManagedDispose()
		{
			_productFetchList = null;
		}

		private void OnFetchCompleted()
		{
			Trace("OnFetchCompleted");
			IList<InAppProductData> productData = FetchProductData(_productFetchList);

			Succeed(productData);
		}

		private void OnFetchFailed(InitializationFailureReason error)
		{
			Trace("OnFetchFailed: " + error);
			FailWithUnityIapError(InAppErrorCode.FETCH_FAILED,
			              "Can't initialize Unity IAP with error " + error.ToString(),
			              Lang.inAppErrorFetchFailedMsg,
			              error);
		}
	}
}
