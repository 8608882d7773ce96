/*
 * Drives in-app purchases through the in-app controller and reconciles them with the shop service.
 * InitializeInAppPurchase must come first: it builds a catalog of consumable products and
 * registers OnInAppPurchased, and the other public calls throw InvalidOperationException until the
 * controller reports it is initialized. When a purchase is reported, its store id and transaction
 * id go to the shop service for checkout. On the checkout response the purchase controller is
 * updated and the pending purchase is confirmed. Store tasks run through a task holder created on
 * first use, and FetchProducts uses its own queue instead of the base request queue.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.InAppPurchasing;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model.InAppProduct;
using Zalrelor.Sherlock.Game.Model.Response.Shop;
using Zalrelor.Sherlock.Game.Service.Core;
using Zalrelor.Sherlock.Game.Service.EndPoint.Shop;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine.Purchasing;

namespace Zalrelor.Sherlock.Game.Service.EndPoint.Purchase
{
    public class PurchaseService : Core.Service, IPurchaseService
    {
        private IShopService _shopService;
        private IPurchaseController _purchaseController;
        private IInAppController _inAppController;
        /// <summary>
        /// Kept to create the task holder and the fetch queue on first use.
        /// </summary>
        private ICommonTaskFactory _commonTaskFactory;

        private TaskHolder _holder;
        private ITaskQueue _fetchQueue;

        /// <summary>
        /// Read from the in-app controller on every access; nothing is cached here.
        /// </summary>
        public bool isInAppPurchaseInitialized => _inAppController.isInitialized;

        public PurchaseService(
            [NotNull] IPurchaseController purchaseController,
            [NotNull] IInAppController inAppController,
            [NotNull] IShopService shopService,
            [NotNull] ICommonTaskFactory commonTaskFactory)
            : base(commonTaskFactory)
        {
            if (purchaseController == null)
            {
                throw new ArgumentNullException(nameof(purchaseController));
            }

            if (shopService == null)
            {
                throw new ArgumentNullException(nameof(shopService));
            }

            if (inAppController == null)
            {
                throw new ArgumentNullException(nameof(inAppController));
            }

            _purchaseController = purchaseController;
            _inAppController = inAppController;

            _shopService = shopService;

            // No null check is needed here because base(commonTaskFactory) runs first and throws
            // ArgumentNullException for null.
            _commonTaskFactory = commonTaskFactory;
        }

        public void InitializeInAppPurchase(IList<string> uids, DidComplete onComplete)
        {
            if (onComplete == null)
            {
                throw new ArgumentNullException(nameof(onComplete));
            }

            // An empty list throws just like a null one, so initialization always registers at
            // least one product.
            if (uids == null || uids.Count == 0)
            {
                throw new ArgumentNullOrEmptyException(nameof(uids), uids);
            }

            var catalog = new ProductCatalog();
            for (int i = 0, n = uids.Count; i < n; i++)
            {
                var uid = uids[i];
                // Every uid is registered as a consumable, with the two remaining arguments null.
                var item = InAppApi.CreateProductCatalogItem(uid, ProductType.Consumable, null, null);
                catalog.Add(item);
            }

            // OnInAppPurchased is handed to the controller as the purchase handler; whenever it is
            // called, the checkout chain below starts.
            var inAppTask = _inAppController.CreateInAppInitialize(catalog, OnInAppPurchased);
            // The caller's handler is attached to the task before it runs, and ExecuteTask gets no
            // extra callback.
            inAppTask.AddOnCompleteCallback(onComplete.Invoke);

            ExecuteTask(inAppTask);
        }

        public void GetProductPriceDataList(IList<string> uids, DidComplete onComplete)
        {
            // CheckIfInitializedOrFail throws rather than returning false, so calling this before
            // initialization raises InvalidOperationException before the arguments are checked.
            if (!CheckIfInitializedOrFail())
            {
                return;
            }

            if (onComplete == null)
            {
                throw new ArgumentNullException(nameof(onComplete));
            }

            if (uids == null || uids.Count == 0)
            {
                throw new ArgumentNullOrEmptyException(nameof(uids), uids);
            }

            var inAppProductDataList = CreateInAppProductDataList(uids);

            var inAppTask = _inAppController.CreateInAppGetProductDataList(inAppProductDataList);
            inAppTask.AddOnCompleteCallback(onComplete.Invoke);

            ExecuteTask(inAppTask);
        }

        public void FetchProducts(IList<string> uids, DidComplete onComplete)
        {
            if (!CheckIfInitializedOrFail())
            {
                return;
            }

            // The error is logged on every call, yet the fetch still goes ahead afterwards.
            LogUtil.Error("FetchProducts should not be invoked. Products are fetched once during initialization",
                nameof(PurchaseService), nameof(FetchProducts));

            if (onComplete == null)
            {
                throw new ArgumentNullException(nameof(onComplete));
            }

            if (uids == null || uids.Count == 0)
            {
                throw new ArgumentNullOrEmptyException(nameof(uids), uids);
            }

            // The fetch queue is separate from the base request queue and is created only when the
            // first fetch happens.
            if (_fetchQueue == null)
            {
                _fetchQueue = _commonTaskFactory.CreateQueue();
            }

            var inAppProductDataList = CreateInAppProductDataList(uids);

            var inAppTask = _inAppController.CreateInAppFetchProducts(inAppProductDataList);
            inAppTask.AddOnCompleteCallback(onComplete.Invoke);

            _fetchQueue.Add(inAppTask);
        }

        /// <summary>
        /// Начать процесс покупки.
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        public void PurchaseProduct(string productUid, DidComplete onComplete)
        {
            if (!CheckIfInitializedOrFail())
            {
                return;
            }

            if (string.IsNullOrEmpty(productUid))
            {
                throw new ArgumentNullOrEmptyException(nameof(productUid), productUid);
            }

            if (onComplete == null)
            {
                throw new ArgumentNullException(nameof(onComplete));
            }

            var inAppTask = _inAppController.CreateInAppPurchase(productUid);
            // Unlike the other store calls, the caller's handler goes to ExecuteTask instead of
            // being added to the task.
            ExecuteTask(inAppTask, onComplete.Invoke);
        }

        protected override void DoManagedDispose()
        {
            _purchaseController = null;
            _inAppController = null;
            _shopService = null;
            _commonTaskFactory = null;
        }

        /// <summary>
        /// Maps each uid to an InAppProductData with that storeId and the Consumable type, in list
        /// order; three uids give three entries.
        /// </summary>
        private IList<InAppProductData> CreateInAppProductDataList(IList<string> uids)
        {
            var list = new List<InAppProductData>();
            for (int i = 0, n = uids.Count; i < n; i++)
            {
                var uid = uids[i];
                list.Add(new InAppProductData
                {
                    storeId = uid,
                    productType = ProductType.Consumable
                });
            }

            return list;
        }

        private bool CheckIfInitializedOrFail()
        {
            if (!isInAppPurchaseInitialized)
            {
                throw new InvalidOperationException("PurchaseService is not initialized");
            }

            return true;
        }

        private void OnInAppPurchased(Product inAppProduct)
        {
            // The store-specific id serves as the product uid for checkout, sent together with the
            // transaction id.
            var uid = inAppProduct.definition.storeSpecificId;

            Trace($"OnInAppPurchased with {inAppProduct} (uid: {uid}, transactionID: {inAppProduct.transactionID})");
            _shopService.CheckoutPurchasedProduct(uid, inAppProduct.transactionID, OnCheckoutPurchasedProductComplete);
        }

        private void OnCheckoutPurchasedProductComplete(IResult<CheckoutPurchasedProductResponseData> result)
        {
            Trace($"OnCheckoutPurchasedProductComplete with {result}");

            // The product and transaction ids are read from the shop service's response, not from
            // the store product, and those values drive the purchase controller and the
            // confirmation.
            var productUid = result.data.productId;
            PurchaseControllerUtil.CheckoutByUid(_purchaseController, productUid, result.data.transactionUid);

            // The pending purchase is confirmed only after the checkout is recorded in the
            // purchase controller.
            var inAppTask = _inAppController.CreateConfirmPendingPurchase(productUid);
            ExecuteTask(inAppTask);
        }

        private void ExecuteTask<TResultData>([NotNull] ITask<TResultData> value,
            TaskDidExecuteCallback<ITask<TResultData>, TResultData> onComplete = null) where TResultData : class
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // Creates the holder from the common task factory on first use, so no holder exists
            // until the first store task.
            if (_holder == null)
            {
                _holder = _commonTaskFactory.CreateHolder();
            }

            _holder.Execute(value, onComplete);
        }
    }
}
