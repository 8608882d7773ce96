/*
 * Task that starts Unity IAP through IInAppApi.Initialize and completes when the store answers. It
 * passes its own OnInitialized and OnInitializeFailed as the one-shot init handlers, and the
 * purchase handlers from Setup as the API's fallback handlers. On success it builds one
 * InAppProductData per catalog product and returns them after FetchProductData. On failure it
 * fails with INITIALIZE_FAILED and the store's reason.
 */
namespace Zalrelor.Sherlock.Game.Controller.InAppPurchasing
{
	using System;
	using System.Collections.Generic;
	using UnityEngine.Purchasing;
	using JetBrains.Annotations;
	using UnityCoreLib.Task;
	using Zalrelor.Sherlock.Game.Model.InAppProduct;
	using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

	public class InAppInitializeTask : InAppTask<IList<InAppProductData>>
	{
		private ProductCatalog _catalog;
		private OnInAppProcessPurchaseHandler _onProcessPurchase;
		private OnInAppPurchaseFailedHandler _onPurchaseFailed;
		
		public void Setup([NotNull] IInAppApi 				 inAppApi, 
			              [NotNull] ProductCatalog 			 catalog, 
			              [NotNull] OnInAppProcessPurchaseHandler onProcessPurchase, 
			              [NotNull] OnInAppPurchaseFailedHandler onPurchaseFailed)
		{
			if (catalog == null)
				throw new ArgumentNullException("catalog");
			if (onProcessPurchase == null)
				throw new ArgumentNullException("onProcessPurchase");
			if (onPurchaseFailed == null)
				throw new ArgumentNullException("onPurchaseFailed");
			
			_catalog = catalog;
			_onProcessPurchase = onProcessPurchase;
			_onPurchaseFailed = onPurchaseFailed;

			SetupComplete(inAppApi);
		}

		protected override void DoExecute()
		{
			// Unlike the other tasks it does not require an initialized API, since initializing it
			// is this task's job.
			if (!CheckIsSetupCompletedOrFail())
				return;

			_inAppApi.Initialize(
				_catalog, 
				new OnInAppInitializeCompleteHandler(OnInitialized), 
				new OnInAppInitializeFailedHandler(OnInitializeFailed),
				_onProcessPurchase, 
				_onPurchaseFailed);
		}

		protected override void DoInterrupt() {}

		protected override void DoManagedDispose()
		{
			_catalog = null;
			_onProcessPurchase = null;
			_onPurchaseFailed = null;
		}

		/// <summary>
		/// Controller and extensions are not used here, because InAppApi stores them before calling
		/// this handler.
		/// </summary>
		private void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			IList<InAppProductData> productData = CreateProductData();
			IList<InAppProductData> inAppProductData = FetchProductData(productData);

			Succeed(inAppProductData);
		}

		private void OnInitializeFailed(InitializationFailureReason error)
		{
			FailWithUnityIapError(InAppErrorCode.INITIALIZE_FAILED,
			              "Can't initialize Unity IAP with error " + error.ToString(),
			              Lang.inAppErrorInitializeFailedMsg,
			              error);
		}

		/// <summary>
		/// Each entry's storeId is the catalog product id, not a store-specific id.
		/// </summary>
		private IList<InAppProductData> CreateProductData()
		{
			List<InAppProductData> productDataList = new List<InAppProductData>();
		    foreach (var product in _catalog.allProducts)
		    {
		    	InAppProductData productData = new InAppProductData();
				productData.storeId = product.id;
				productData.productType = product.type;

		        productDataList.Add(productData);
		    }
		    return productDataList;
		}
	}
}
