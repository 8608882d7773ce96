/*
 * Completes a product purchase locally: on execution it logs the product id and succeeds with a
 * new, default PurchaseProductResponseData, without any further step. The id is checked at
 * construction and dropped at disposal.
 */
using JetBrains.Annotations;

using Zalrelor.UnityCoreLib.Task;
using ULog = Zalrelor.UnityCoreLib.Core.Logger.ULog;

using Zalrelor.Sherlock.Game.Model.Response.Shop;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Service.F2P.Impl.Shop
{
    public class F2PPurchaseProductTask : F2PServiceMethodTask<PurchaseProductResponseData>
    {
        private string _productUid;
        
        /// <summary>
        /// The factory passes the id through unchecked, so this constructor is where the factory
        /// path rejects a null or empty id.
        /// </summary>
        public F2PPurchaseProductTask([NotNull, NotEmpty] string productUid)
        {
            if (string.IsNullOrEmpty(productUid)) throw new ArgumentNullOrEmptyException("productUid", productUid);

            _productUid = productUid;
        }
        
        protected override void DoExecute()
        {
            ULog.Info("PurchaseProduct #" + _productUid);
            Succeed(new PurchaseProductResponseData());
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            // Clearing the id after base disposal means a disposed task no longer holds it.
            _productUid = null;
        }
    }
}
