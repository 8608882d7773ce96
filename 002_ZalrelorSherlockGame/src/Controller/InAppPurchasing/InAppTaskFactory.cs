/*
 * Factory for the Unity IAP tasks. Each Create method checks its arguments, resolves the concrete
 * task type from the main dependency container, passes the arguments to that task's Setup and
 * returns it through its task interface for the caller to run. The container reference is the only
 * state and is dropped on dispose, so all Create calls must come before disposal.
 */
namespace Zalrelor.Sherlock.Game.Controller.InAppPurchasing
{
    using Zalrelor.Sherlock.Game.Component;
    using Zalrelor.Sherlock.Game.Component.DepencyInjection;
    using Zalrelor.Sherlock.Game.Model.InAppProduct;
    using Zalrelor.UnityCoreLib.Core.Exception;
    using Zalrelor.UnityCoreLib.Core.Extension;
    using Zalrelor.UnityCoreLib.Task;
    using System;
    using System.Collections.Generic;
    using JetBrains.Annotations;
    using UnityEngine.Purchasing;

    public class InAppTaskFactory : Factory, IInAppTaskFactory
    {
        /// <summary>
        /// Taken from the injection service's main container in the constructor.
        /// </summary>
        private IDependencyContrainer _di;

        public InAppTaskFactory(
            [NotNull] IDependencyInjection dependencyInjection)
        {
            if (dependencyInjection == null)
                throw new ArgumentNullException(nameof(dependencyInjection));

            this._di = dependencyInjection.main;
        }

        /// <summary>
        /// Both purchase callbacks are required, along with the API and the product catalog.
        /// </summary>
        public ITask<IList<InAppProductData>> CreateInAppInitialize(IInAppApi inAppApi, ProductCatalog catalog, OnInAppProcessPurchaseHandler onProcessPurchase, OnInAppPurchaseFailedHandler onPurchaseFailed)
        {
            if (inAppApi == null)
                throw new ArgumentNullException(nameof(inAppApi));
            if (catalog == null)
                throw new ArgumentNullException(nameof(catalog));
            if (onProcessPurchase == null)
                throw new ArgumentNullException(nameof(onProcessPurchase));
            if (onPurchaseFailed == null)
                throw new System.ArgumentNullException(nameof(onPurchaseFailed));

            // Setup is called before the task is handed out, so callers get it already configured.
            var task = this._di.Resolve<InAppInitializeTask>();

            task.Setup(inAppApi, catalog, onProcessPurchase, onPurchaseFailed);

            return task;
        }

        /// <summary>
        /// The coroutine runner is forwarded to the purchase task's Setup together with the product
        /// id and the purchase callback.
        /// </summary>
        public ITask<object> CreateInAppPurchase(ICoroutineRunner coroutineRunner, IInAppApi inAppApi, string productId, Action<Product> onInAppPurchased)
        {
            if (inAppApi == null)
                throw new ArgumentNullException(nameof(inAppApi));
            if (onInAppPurchased == null)
                throw new ArgumentNullException(nameof(onInAppPurchased));
            // An empty product id is rejected as well as a null one, through
            // ArgumentNullOrEmptyException.
            if (productId.IsNullOrEmpty())
                throw new ArgumentNullOrEmptyException(nameof(productId), productId);

            var task = this._di.Resolve<InAppPurchaseTask>();

            task.Setup(inAppApi, coroutineRunner, productId, onInAppPurchased);

            return task;
        }

        public ITask<IList<InAppProductData>> CreateInAppFetchProducts(IInAppApi inAppApi, IList<InAppProductData> fetchList)
        {
            if (inAppApi == null)
                throw new ArgumentNullException(nameof(inAppApi));
            // Null and empty lists are rejected alike, so the task always has at least one product
            // to look up.
            if (fetchList.IsNullOrEmpty())
                throw new ArgumentNullOrEmptyException(nameof(fetchList), fetchList);

            var task = this._di.Resolve<InAppFetchProductsTask>();

            task.Setup(inAppApi, fetchList);

            return task;
        }

        /// <summary>
        /// Same checks as CreateInAppFetchProducts, but resolves InAppGetProductDataListTask.
        /// </summary>
        public ITask<IList<InAppProductData>> CreateInAppGetProductDataList(IInAppApi inAppApi, IList<InAppProductData> productDataList)
        {
            if (inAppApi == null)
                throw new ArgumentNullException(nameof(inAppApi));
            if (productDataList.IsNullOrEmpty())
                throw new ArgumentNullOrEmptyException(nameof(productDataList), productDataList);

            var task = this._di.Resolve<InAppGetProductDataListTask>();

            task.Setup(inAppApi, productDataList);

            return task;
        }

        /// <summary>
        /// Builds InAppConfirmPendingPurchaseTask for one product id, which must not be empty.
        /// </summary>
        public ITask<object> CreateConfirmPendingPurchase(IInAppApi inAppApi, string productId)
        {
            if (inAppApi == null)
                throw new ArgumentNullException(nameof(inAppApi));
            if (productId.IsNullOrEmpty())
                throw new ArgumentNullOrEmptyException(nameof(productId), productId);

            var task = this._di.Resolve<InAppConfirmPendingPurchaseTask>();

            task.Setup(inAppApi, productId);

            return task;
        }

        /// <summary>
        /// After this, any Create call would use a null container.
        /// </summary>
        protected override void DoManagedDispose()
        {
            this._di = null;
        }
    }
}
