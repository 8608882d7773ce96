/*
 * Builds one product per target for a purchase item type whose products need a target. It first
 * runs a child task that loads product data for the type into the given remote list. Then, for
 * each target, it asks the storage controller for the matching product, which the controller
 * returns from its cache or creates from stored data. The result list keeps the order of the
 * targets. A failure on any single target fails the whole task.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Controller.Product
{
    public class LoadProductsWithTargetsTask<TProduct, TTarget> : TaskBase<IList<TProduct>> 
        where TProduct : class, IProductWithTarget<TTarget>
        where TTarget : class, IProductTarget
    {
        private IProductStorageController _productStorageController;
        private IProductStorageTaskFactory _taskFactory;
        private IList<TTarget> _targets;
        private PurchaseItemType _type;
        /// <summary>
        /// List handed to the data-load task; when created through CreateLoadProductsWithTargets,
        /// this is the type's ProductData list from storage.
        /// </summary>
        private IRemoteModelList<ProductData> _remoteList;

        public LoadProductsWithTargetsTask(
            [NotNull] IProductStorageController productStorageController,
            [NotNull] IProductStorageTaskFactory taskFactory,
            PurchaseItemType type,
            [NotNull, NotEmpty] IList<TTarget> targets,
            IRemoteModelList<ProductData> remoteList)
        {
            if (productStorageController == null)
                throw new ArgumentNullException("productStorageController");

            if (taskFactory == null)
                throw new ArgumentNullException("taskFactory");

            // An empty target list is rejected here, so a successful run always yields at least
            // one product.
            if (targets == null || targets.Count == 0)
                throw new ArgumentNullOrEmptyException("targets", targets);

            if (remoteList == null)
                throw new ArgumentNullException("remoteList");

            _productStorageController = productStorageController;
            _taskFactory = taskFactory;
            _targets = targets;
            _type = type;
            _remoteList = remoteList;
        }

        protected override string errorDomain
        {
            get { return ProductErrorCode.domain; }
        }

        protected override LogSection defaultLogSection
        {
            get { return LogSection.Product; }
        }

        protected override void DoExecute()
        {
            ITask<IRemoteModelList<ProductData>> task = _taskFactory.CreateLoadProductsData(_type, _remoteList);
            ExecuteChildTask(task, OnLoadComplete);
        }

        /// <summary>
        /// Nothing is interrupted here, so the child data load keeps running after an interrupt.
        /// </summary>
        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _productStorageController = null;
            _targets = null;
            _taskFactory = null;
            _type = PurchaseItemType.None;
            _remoteList = null;
        }

        private void OnLoadComplete(ITaskResult<ITask<IRemoteModelList<ProductData>>, IRemoteModelList<ProductData>> res)
        {
			// Late callbacks after the working phase has ended are ignored.
			if (!isWorkingPhase) return;

			// On a child error, the task fails with LOAD_PRODUCTS_WITH_TARGETS_FAILED and passes
			// the child's error along.
			if (res.error == null)
			{
                List<TProduct> products = new List<TProduct>();
                for (int i = 0, count = _targets.Count; i < count; i++)
                {
                    try
                    {
                        TTarget target = _targets[i];
                        // Throws if the type does not need a target, and returns null when no
                        // product data is stored for the type.
                        TProduct p = _productStorageController.GetProduct<TProduct, TTarget>(_type, target);
                        // A null result is turned into an exception so it takes the same failure
                        // path as a thrown error.
                        if (p == null)
                            throw new InvalidOperationException("Products data loaded, but not stored");

                        products.Add(p);
                    }
                    catch (System.Exception e)
                    {
                        // The first failing target stops the loop, and the products already built
                        // are not returned.
                        FailWithException(ProductErrorCode.GANT_GET_STORED_PRODUCT_WITH_TARGET, "Can't get product by type and target", 
                            Lang.productErrorCantGetStoredProductMsg, e);
                        return;
                    }
                }
                Succeed(products);
            }
            else
				FailWith(ProductErrorCode.LOAD_PRODUCTS_WITH_TARGETS_FAILED, "Load products data completed with error",
                    Lang.productErrorInvalidResultTypeMsg, res.error);
        }
    }
}
