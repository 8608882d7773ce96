/*
 * Resolves one product from its uid. The uid is mapped to a purchase item type, and a child task
 * loads every product of that type through the storage controller. The loaded list is then
 * searched for the entry whose purchase item carries the same uid. The task succeeds with that
 * product or fails with a product-domain error code and a localized message. The type found in
 * DoExecute is reused in the callback's search and in its error texts, so the callback depends on
 * DoExecute having run.
 */
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Product
{
    /// <summary>
    /// TProduct is limited to reference types, so a missing match can be detected by testing
    /// against null.
    /// </summary>
    public class LoadProductTask<TProduct> : TaskBase<TProduct> where TProduct : class, IProduct
    {
        private string _uid;
        private PurchaseItemType _type;
        private IProductStorageController _productStorageController;

        /// <summary>
        /// Kept so DoInterrupt can stop the child load while it is still running.
        /// </summary>
        private ITask<IRemoteModelList<TProduct>> _loadProductsTask;

        public LoadProductTask([NotNull] IProductStorageController productStorageController, [NotNull] string uid)
        {
            if (productStorageController == null)
                throw new ArgumentNullException("productStorageController");

            if (string.IsNullOrEmpty(uid))
                throw new ArgumentNullOrEmptyException("uid", uid);

            _productStorageController = productStorageController;
            _uid = uid;
        }
        
        #region TaskBase implementation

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
            try
            {
                // ProductUtil.GetType signals a malformed uid by throwing ArgumentException. That
                // exception becomes a NOT_FOUND failure, with the exception attached under the key
                // "exception".
                _type = ProductUtil.GetType(_uid);
            }
            catch (ArgumentException e)
            {
                Dictionary<string, Exception> data = new Dictionary<string, Exception>();
                data.Add("exception", e);
                FailWith(ProductErrorCode.NOT_FOUND, "Invalid uid: " + _uid + ": " + e,
                    Lang.productErrorNotFoundMsg, null, null, data);
                return;
            }

            // A well-formed uid that maps to no known type is also reported as NOT_FOUND, but
            // without exception data.
            if (_type == PurchaseItemType.None)                
            {
                FailWith(ProductErrorCode.NOT_FOUND, "Product with uid: " + _uid + " not found.", Lang.productErrorNotFoundMsg);
                return;
            }

            // The child loads all products of the type, not just the one with this uid, so the
            // match is made in OnLoadProducts.
            _loadProductsTask = _productStorageController.CreateLoadProducts<TProduct>(_type);
            ExecuteChildTask(_loadProductsTask, OnLoadProducts);
        }
        
        protected override void DoManagedDispose()
        {
            _uid = null;
            _loadProductsTask = null;
            _productStorageController = null;
        }

        protected override void DoInterrupt()
        {
            if (_loadProductsTask != null && _loadProductsTask.isExecuting)
                _loadProductsTask.Interrupt();
        }

        #endregion

        private void OnLoadProducts(ITaskResult<ITask<IRemoteModelList<TProduct>>, IRemoteModelList<TProduct>> taskResult)
        {
            // Results that arrive after the task has left its working phase, for example after an
            // interrupt, are dropped without changing the task's outcome.
            if (!isWorkingPhase)
            {
                return;
            }

            if (taskResult.error == null)
            {
                IRemoteModelList<TProduct> products = taskResult.data;
                // A null list is reported as INVALID_RESULT_TYPE. An empty list is handled
                // separately below as NOT_FOUND.
                if (products == null)
                {
                    FailWith(ProductErrorCode.INVALID_RESULT_TYPE, "Type mismatch or null result on load product with uid: " + _uid +
                        " type: " + _type + ".", Lang.productErrorInvalidResultTypeMsg);
                    return;
                }

                if (products.count == 0)
                {
                    FailWith(ProductErrorCode.NOT_FOUND, "Error load product with uid: " + _uid +
                        " type: " + _type + ".", Lang.productErrorNotFoundMsg);
                    return;
                }

                int count = products.count;
                TProduct product = default(TProduct);
                // Scans from the end. With 3 products the indices checked are 2, 1, 0, so if
                // several entries share the uid, the one nearest the end wins.
                while (count-- > 0)
                {
                    TProduct p = products[count];
                    if (p.purchaseItem.uid == _uid)
                    {
                        product = p;
                        break;
                    }
                }

                // The list held products of the right type, but none with this uid.
                if (product == null)
                {
                    FailWith(ProductErrorCode.NOT_FOUND, "Error product with uid: " + _uid + 
                        " not found in the list of products with type: " + _type + ".", Lang.productErrorNotFoundMsg);
                    return;
                }

                Succeed(product);
            }
            else
            {
                // The child's error is passed on unchanged, not wrapped in a product error code.
                Fail(taskResult.error);
            }
        }

    }

}
