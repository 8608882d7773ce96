/*
 * Gives the shop service its local tasks. Purchasing returns a task that succeeds at once, while
 * checkout returns a placeholder that fails when executed.
 */
using JetBrains.Annotations;

using Zalrelor.Sherlock.Game.Model.Response.Shop;
using Zalrelor.Sherlock.Game.Service.EndPoint.Shop;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Service.F2P.Impl.Shop
{
    public class F2PShopServiceTaskFactory : F2PServiceFactory, IShopServiceTaskFactory
    {
        public ITask<PurchaseProductResponseData> CreatePurchaseProductTask(string productUid)
        {
            return new F2PPurchaseProductTask(productUid);
        }

        /// <summary>
        /// Both ids are ignored, and the failure message reads "CreateCheckoutPurchasedProduct is
        /// not implemented".
        /// </summary>
        public ITask<CheckoutPurchasedProductResponseData> CreateCheckoutPurchasedProduct(string productUid, string transactionUid)
		{
			return TmpNotImplemented<CheckoutPurchasedProductResponseData>();
		}

		protected override void DoManagedDispose()
		{
		}
	}
}
