/*
 * Creates non-null tasks that each act on a given IInAppApi: initialize with a catalog and
 * purchase handlers, buy, fetch, read product data, or confirm a pending purchase by product id.
 * Product ids and product-data lists are marked non-empty, and each task yields either object or
 * an IList<InAppProductData>.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Task;
using UnityEngine.Purchasing;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.InAppProduct;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.Controller.InAppPurchasing
{
    using Product = UnityEngine.Purchasing.Product;

    public interface IInAppTaskFactory : IFactory, IDisposable
    {
        [NotNull]
        ITask<IList<InAppProductData>> CreateInAppInitialize([NotNull] IInAppApi inAppApi,
            [NotNull] ProductCatalog catalog, [NotNull] OnInAppProcessPurchaseHandler onProcessPurchase, [NotNull] OnInAppPurchaseFailedHandler onPurchaseFailed);

        /// <summary>
        /// Only the purchase task also takes a coroutine runner and an Action&lt;Product&gt;.
        /// </summary>
        [NotNull]
        ITask<object> CreateInAppPurchase([NotNull] ICoroutineRunner coroutineRunner, [NotNull] IInAppApi inAppApi,
            [NotNull, NotEmpty] string productId, [NotNull] Action<Product> onInAppPurchased);

        [NotNull]
        ITask<IList<InAppProductData>> CreateInAppFetchProducts([NotNull] IInAppApi inAppApi, [NotNull, NotEmpty] IList<InAppProductData> fetchList);

        [NotNull]
        ITask<IList<InAppProductData>> CreateInAppGetProductDataList([NotNull] IInAppApi inAppApi, [NotNull, NotEmpty] IList<InAppProductData> productDataList);

        /// <summary>
        /// Takes a product id rather than the Product that IInAppApi.ConfirmPendingPurchase
        /// expects.
        /// </summary>
        [NotNull]
        ITask<object> CreateConfirmPendingPurchase([NotNull] IInAppApi inAppApi, [NotNull, NotEmpty] string productId);
    }
}
