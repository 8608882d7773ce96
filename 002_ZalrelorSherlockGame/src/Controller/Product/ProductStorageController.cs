/*
 * Holds the product storage and hands out products and load tasks for purchase item types. Setup
 * must run first, because it stores the factories and creates the storage, and the getters and
 * task creators check that setup completed. Products without a target live in remote lists inside
 * the storage, one list per type, created empty on first request. Products that need a target are
 * built on demand from the type's first stored ProductData entry. They are cached per type in a
 * separate dictionary until DisposeProduct or disposal of the controller releases them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Product;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Product
{
    public class ProductStorageController : Controller, IProductStorageController
    {
        public IProductStorage storage { get { return _storage; } }

        [DisposeMode(DisposeModeType.Required)]
        private IProductStorageTaskFactory _taskFactory;
        [DisposeMode(DisposeModeType.Required)]
        private IProductStorageModelFactory _modelFactory;
        [DisposeMode(DisposeModeType.Required)]
        private IProductStorage _storage;

        /// <summary>
        /// Cache of target-bound products, keyed by type. It is created lazily in GetProduct, and
        /// entries are matched by target reference.
        /// </summary>
        private IDictionary<PurchaseItemType, IList<IProduct>> _productsWithTarget;
        [DisposeMode(DisposeModeType.Required)]
        private IProductFactory _productFactory;
        
        protected override LogSection defaultLogSection
        {
            get { return LogSection.Product; }
        }

        public void Setup(IProductStorageModelFactory modelFactory, IProductStorageTaskFactory taskFactory, IProductFactory productFactory)
        {
            if (modelFactory == null) throw new ArgumentNullException("modelFactory");
            if (taskFactory == null) throw new ArgumentNullException("taskFactory");
            if (productFactory == null) throw new ArgumentNullException("productFactory");

            _modelFactory = modelFactory;
            _taskFactory = taskFactory;
            // The storage comes from the model factory, and this controller disposes it.
            _storage = modelFactory.CreateStorage();
            _productFactory = productFactory;

            SetupComplete();
        }
        
        public void InitializeInAppPurchase()
        {
            // No completion callback is passed, so the result of the initialization is not handled
            // here.
            ExecuteTask(_taskFactory.CreateInitializeInAppPurchase(), null);
        }
        
        public IRemoteModelList<TProduct> GetProducts<TProduct>(PurchaseItemType type) where TProduct : class, IProduct
        {
            // Rejects values outside the enum, and None, with InvalidEnumArgumentException. Types
            // that need a target are rejected next and must go through GetProduct with a target.
            if (!Enum.IsDefined(typeof(PurchaseItemType), type) || type == PurchaseItemType.None)
                throw new InvalidEnumArgumentException("type", (int)type, typeof(PurchaseItemType));

            if (type.IsRequireTarget())
                throw new ArgumentException("Can't load products with target with this method (type: " + type + ")", "type");

            CheckIsSetupCompleted();
            // Never returns null, because a missing list is created empty.
            return GetProductsInternal<TProduct>(type);
        }

        public TProduct GetProduct<TProduct, TTarget>(PurchaseItemType type, [NotNull] TTarget target)
            where TProduct : class, IProductWithTarget<TTarget>
            where TTarget : class, IProductTarget
        {
            if (!Enum.IsDefined(typeof(PurchaseItemType), type) || type == PurchaseItemType.None)
                throw new InvalidEnumArgumentException("type", (int)type, typeof(PurchaseItemType));

            if (!type.IsRequireTarget())
                throw new ArgumentException("Can't load products without target with this method (type: " + type + ")", "type");

            CheckIsSetupCompleted();

            if (_productsWithTarget == null)
                _productsWithTarget = new Dictionary<PurchaseItemType, IList<IProduct>>();

            if (_productsWithTarget.ContainsKey(type))
            {
                IList<IProduct> products = _productsWithTarget[type];
                for (int i = 0, count = products.Count; i < count; i++)
                {
                    IProductWithTarget<TTarget> productWithTarget = products[i] as IProductWithTarget<TTarget>;
                    // TTarget is constrained only to class, so == compares references. An equal
                    // but distinct target object therefore gets a new product.
                    if (productWithTarget != null && productWithTarget.target == target)
                        return productWithTarget as TProduct;
                }
            }
            
             // Create new items
             var data = _storage.GetProducts<ProductData>(type);
            if (data != null && data.Count > 0)
            {
                // Only the first ProductData entry for the type is used to build the product,
                // whatever the target.
                ProductData prodItems = data[0];

                TProduct res = ProductUtil.CreateProductWithTargetByData<TProduct, TTarget>(_productFactory, prodItems, target);
                
                // Caching the product lets the next call with the same target object return this
                // instance.
                if (!_productsWithTarget.ContainsKey(type))
                    _productsWithTarget.Add(type, new List<IProduct>());
                _productsWithTarget[type].Add(res);
                
                return res;
            }

            // Returns null when no product data is stored yet for the type;
            // LoadProductsWithTargetsTask treats that as a failure.
            return default(TProduct);
        }

        /// <summary>
        /// Returns the first product in the type's list, or null while the list is empty. Type
        /// validation and the setup check come from GetProducts.
        /// </summary>
        public TProduct GetProduct<TProduct>(PurchaseItemType type) where TProduct : class, IProduct
        {
            IRemoteModelList<TProduct> products = GetProducts<TProduct>(type);
            if (products.count > 0)
                return products[0];

            return null;
        }

        public void DisposeProduct<TTarget>([NotNull] IProductWithTarget<TTarget> productWithTarget) where TTarget : class, IProductTarget
        {
            foreach (var kvp in _productsWithTarget)
            {
                IList<IProduct> products = kvp.Value;
                for (int i = 0, count = products.Count; i < count; i++)
                {
                    IProductWithTarget<TTarget> product = products[i] as IProductWithTarget<TTarget>;
                    // Matched by reference. The product is disposed and removed from the first
                    // list that holds it, and the method stops there.
                    if (product != null && product == productWithTarget)
                    {
                        product.Dispose();
                        products.RemoveAt(i);
                        return;
                    }
                }
            }
        }
        

        public ITask<IRemoteModelList<TProduct>> CreateLoadProducts<TProduct>(PurchaseItemType type) where TProduct : class, IProduct
        {
            CheckIsSetupCompleted();
            // The list comes from GetProducts, so the type is validated here and types that need a
            // target throw.
            return _taskFactory.CreateLoadProducts<TProduct>(type, this.GetProducts<TProduct>(type));
        }

        public ITask<TProduct> CreateLoadProduct<TProduct>(string uid) where TProduct : class, IProduct
        {
            if (string.IsNullOrEmpty(uid))
                throw new ArgumentNullOrEmptyException("uid", uid);

            CheckIsSetupCompleted();
            return _taskFactory.CreateLoadProduct<TProduct>(uid);
        }

        public ITask<IList<TProduct>> CreateLoadProductsWithTargets<TProduct, TTarget>(PurchaseItemType type, [NotNull, NotEmpty] IList<TTarget> targets)
            where TProduct : class, IProductWithTarget<TTarget>
            where TTarget : class, IProductTarget
        {
            if (targets == null || targets.Count == 0)
                throw new ArgumentNullOrEmptyException("targets", targets);

            CheckIsSetupCompleted();
            // Uses GetProductsInternal rather than GetProducts, so types that need a target are
            // accepted. The type's ProductData list is created if absent, and GetProduct later
            // reads it from storage.
            return _taskFactory.CreateLoadProductsWithTargets<TProduct, TTarget>(type, targets, GetProductsInternal<ProductData>(type));
        }

        #region Private methods
        
        private IRemoteModelList<TProductItemInfo> GetProductsInternal<TProductItemInfo>(PurchaseItemType type)
            where TProductItemInfo : class
        {
            IRemoteModelList<TProductItemInfo> items = _storage.GetProducts<TProductItemInfo>(type);
            // A missing list is created empty and added to storage under the type. Callers
            // therefore get a non-null list, and later calls for the type find it in storage.
            if (items == null)
            {
                items = _modelFactory.CreateProductList<TProductItemInfo>();
                _storage.AddProducts<TProductItemInfo>(type, items);
            }
            return items;
        }
        #endregion

        #region Dispose pattern

        /// <summary>
        /// Disposes the cached target products first, then the product factory, model factory, task
        /// factory and storage.
        /// </summary>
        protected override void DoManagedDispose()
        {
            if (_productsWithTarget != null)
            {
                // A copy is enumerated, since assigning to a key of the dictionary while
                // enumerating it throws InvalidOperationException on some runtimes.
                foreach (var kvp in new List<KeyValuePair<PurchaseItemType, IList<IProduct>>>(_productsWithTarget))
                {
                    IList<IProduct> products = kvp.Value;
                    for (int i = 0, count = products.Count; i < count; i++)
                    {
                        // Null entries are skipped; each non-null product is disposed before its
                        // list is released.
                        if (products[i] != null)
                            products[i].Dispose();
                    }
                    _productsWithTarget[kvp.Key] = null;
                }
                _productsWithTarget = null;
            }

            if (_productFactory != null)
            {
                _productFactory.Dispose();
                _productFactory = null;
            }

            _productsWithTarget = null;

            if (_modelFactory != null)
            {
                _modelFactory.Dispose();
                _modelFactory = null;
            }

            if (_taskFactory != null)
            {
                _taskFactory.Dispose();
                _taskFactory = null;
            }
        
            if (_storage != null)
            {
                _storage.Dispose();
                _storage = null;
            }
        }

        #endregion
    }
}
