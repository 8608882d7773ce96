/*
 * Task that reads product data for the given list from the already initialized store and succeeds
 * synchronously inside DoExecute. Unlike the fetch task, it sends no request to the store. It
 * requires setup and initialization, and Setup rejects a null or empty list.
 */
namespace Zalrelor.Sherlock.Game.Controller.InAppPurchasing
{
	using System.Collections.Generic;
	using UnityCoreLib.Core.Exception;
	using JetBrains.Annotations;
	using UnityCoreLib.Task;
	using Zalrelor.Sherlock.Game.Model.InAppProduct;
	using Zalrelor.Sherlock.Support.Attribute;

	public class InAppGetProductDataListTask : InAppTask<IList<InAppProductData>>
	{
		private IList<InAppProductData> _productFetchList;
		
		public void Setup([NotNull] IInAppApi inAppApi, [NotNull, NotEmpty] IList<InAppProductData> productFetchList)
		{
			if (productFetchList == null || productFetchList.Count == 0)
				throw new ArgumentNullOrEmptyException("productFetchList", productFetchList);
			
			_productFetchList = productFetchList;

			SetupComplete(inAppApi);
		}

		protected override void DoExecute()
		{
			if (!CheckIsSetupCompletedOrFail() || !CheckIsInitializedOrFail())
				return;

			Trace("Get product data for " + _productFetchList.Count + " products");
			IList<InAppProductData> productData = FetchProductData(_productFetchList);

			Succeed(productData);
		}

		protected override void DoInterrupt() {}

		protected override void DoManagedDispose()
		{
			_productFetchList = null;
		}
	}
}
