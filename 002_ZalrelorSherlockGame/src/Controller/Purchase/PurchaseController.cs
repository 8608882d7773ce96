/*
 * Entry point for buying and checking out products. Setup takes every collaborator and must come
 * first, since the public operations throw InvalidOperationException until setup is complete.
 * Purchase turns a product into an order and runs the billing task, and its errors go to the error
 * handler. Checkout finds the checkout registered for the product's item type and runs its task.
 * The uid overload first loads the product, then re-enters checkout with the concrete product type
 * through PurchaseControllerUtil.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Purchase
{
    public class PurchaseController : Controller, IPurchaseController
    {
        private IPlayerController       _playerController;
        private IWindowController       _windowController;

        /// <summary>
        /// Of all collaborators, only the two factories marked Required are disposed by this
        /// controller. The others are just released.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        private IPurchaseModelFactory   _modelFactory;

        [DisposeMode(DisposeModeType.Required)]
        private IPurchaseTaskFactory    _taskFactory;

        private IProductStorageController   _productStorageController;
        private IErrorHandler               _errorHandler;

        /// <summary>
        /// Holds at most one checkout per item type. It is created on the first registration and
        /// stays null until then.
        /// </summary>
        private Dictionary<PurchaseItemType, IPurchaseCheckout> _registeredCheckouts;

        #region Controller

        protected override LogSection defaultLogSection
        {
            get
            {
                return LogSection.Purchase;
            }
        }
        #endregion

        #region IPurchaseController

        public void Setup(
            IPlayerController playerController,
            IWindowController windowController,
            IProductStorageController productStorageController,
            IPurchaseModelFactory modelFactory,
            IPurchaseTaskFactory taskFactory,
            IErrorHandler errorHandler)
        {
            if (playerController == null)
                throw new ArgumentNullException("playerController");

            if (windowController == null)
                throw new ArgumentNullException("windowController");

            if (productStorageController == null)
                throw new ArgumentNullException("productStorageController");

            if (modelFactory == null)
                throw new ArgumentNullException("modelFactory");

            if (taskFactory == null)
                throw new ArgumentNullException("taskFactory");

            if ( errorHandler == null )
                throw new ArgumentNullException("errorHandler");

            _playerController = playerController;
            _windowController = windowController;
            _modelFactory = modelFactory;
            _taskFactory = taskFactory;
            _productStorageController = productStorageController;
            _errorHandler = errorHandler;

            SetupComplete();
        }


        /// <summary>
        /// Rejects None and duplicate types. Registering the same type twice throws, and the first
        /// registration stays.
        /// </summary>
        public void RegisterCheckout<TProduct>(PurchaseItemType itemType, IPurchaseCheckout<TProduct> purchaseCheckout)
            where TProduct : class, IProduct
        {
            if (itemType == PurchaseItemType.None)
                throw new ArgumentException("Invalid item type", "itemType");

            if (purchaseCheckout == null)
                throw new ArgumentNullException("purchaseCheckout");

            if (_registeredCheckouts == null)
                _registeredCheckouts = new Dictionary<PurchaseItemType, IPurchaseCheckout>();

            if (_registeredCheckouts.ContainsKey(itemType))
                throw new ArgumentException("Purchase checkout with specified type has been registered already!", "itemType");

            _registeredCheckouts[itemType] = purchaseCheckout;
        }

        /// <summary>
        /// The model factory builds a billing order, and the task factory wraps it in a task.
        /// OnPurchase receives the result.
        /// </summary>
        public void Purchase<TProduct>(TProduct product) where TProduct : class, IProduct
        {
            if (product == null)
            {
                throw new ArgumentNullException("product");
            }

            if (!isSetupCompeted)
            {
                throw new InvalidOperationException("PurchaseController hasn't been setup yet");
            }

            var billingOrder = _modelFactory.CreateOrder<TProduct>(product);
            var billingTask = _taskFactory.CreatePurchase(billingOrder);
            this.ExecuteTask(billingTask, OnPurchase);
        }

        public void Checkout<TProduct>(TProduct product, string transactionUid) where TProduct : class, IProduct
        {
            if (product == null)
            {
                throw new ArgumentNullException("product");
            }

            if (transactionUid == null)
            {
                throw new ArgumentNullException("transactionUid");
            }

            if (!isSetupCompeted)
            {
                throw new InvalidOperationException("PurchaseController hasn't been setup yet!");
            }

            // A checkout is looked up as IPurchaseCheckout<TProduct>, so TProduct must be the
            // concrete product interface. Callers holding only an IProduct go through
            // PurchaseControllerUtil.CheckoutByType instead.
            if (typeof (TProduct) == typeof (IProduct))
            {
                throw new ArgumentException("Invalid product type", "product");
            }

            IPurchaseCheckout checkout;
            var purchaseItem = product.purchaseItem;
            if (_registeredCheckouts != null && _registeredCheckouts.TryGetValue(purchaseItem.type, out checkout))
            {
                var specificCheckout = checkout as IPurchaseCheckout<TProduct>;
                if (specificCheckout != null)
                {
                    var price = purchaseItem.price;
                    // The analytics event is sent before the checkout task is created, with a
                    // quantity of 1.
                    SAnalytics.economy.ProductPurchase(
                        purchaseItem.uid,
                        purchaseItem.type,
                        (int)price.value,
                        price.currency.type,
                        price.currency.uid,
                        1,
                        null
                    );
                    var task = specificCheckout.CreatePurchaseCheckout(product, transactionUid);
                    // No completion handler is passed, so this controller does not act on the
                    // checkout result.
                    this.ExecuteTask(task, null);
                    return;
                }
            }

            // Reached when no checkout is registered for the type, or when the registered one is
            // for a different product type.
            throw new InvalidOperationException("PurchaseCheckout for " + product.purchaseItem.type + " hasn't been found!");
        }

        /// <summary>
        /// Loads the product by its uid first; the checkout then runs by the loaded product's type.
        /// </summary>
        public void Checkout<TProduct>(string productUid, string transactionUid) where TProduct : class, IProduct
        {
            if (string.IsNullOrEmpty(productUid))
            {
                throw new ArgumentNullOrEmptyException("productUid", productUid);
            }

            if (transactionUid == null)
            {
                throw new ArgumentNullException("transactionUid");
            }

            if (!isSetupCompeted)
            {
                throw new InvalidOperationException("PurchaseController hasn't been setup yet!");
            }

            ITask<object> loadTask = _productStorageController.CreateLoadProduct<TProduct>(productUid);
            // The struct keeps transactionUid for the callback, which otherwise receives only the
            // task result.
            this.ExecuteTask(loadTask, new PurchaseLoadForCheckout(transactionUid, OnLoadProduct).OnLoad);
        }

        /// <summary>
        /// Returns the task without running it, so the caller must execute it.
        /// </summary>
        public ITask<object> CreateCheckEnoughMoney(int needCoins)
        {
            if (!isSetupCompeted)
            {
                throw new InvalidOperationException("PurchaseController hasn't been setup yet!");
            }


            if (needCoins < 0)
                throw new ArgumentException("needCoins less than zero", "needCoins");

            return _taskFactory.CreateCheckEnoughMoney(needCoins);
        }

        #endregion

        #region Dispose

        protected override void DoManagedDispose()
        {
            if (_registeredCheckouts != null)
                _registeredCheckouts.Clear();
            _registeredCheckouts = null;

            if (_modelFactory != null)
                _modelFactory.Dispose();
            _modelFactory = null;

            if (_taskFactory != null)
                _taskFactory.Dispose();
            _taskFactory = null;

            _playerController = null;
            _windowController = null;
            _productStorageController = null;

            _errorHandler = null ;
        }

        #endregion

        #region handlers

        /// <summary>
        /// A successful load with an IProduct is dispatched by its item type to the typed Checkout.
        /// A load error is only logged at debug level. Data that is not an IProduct ends the flow
        /// without further action.
        /// </summary>
        private void OnLoadProduct(ITaskResult<ITask<object>, object> result, string transactionUid)
        {
            if (result.error == null)
            {
                var product = result.data as IProduct;
                if (product != null)
                {
                    PurchaseControllerUtil.CheckoutByType(this, product, transactionUid);
                    return;
                }
            }
            else
            {
                ULog.Debug("PurchaseController#OnLoadProduct error: " + result.error.code + ", message: " +
                           result.error.localizedMessage);
            }
        }

        private void OnPurchase(ITaskResult<ITask<object>, object> result)
        {
            if (result.error != null)
                _errorHandler?.HandleError(result.error, null, CheckIfShouldLogError(result.error));
        }

        /// <summary>
        /// Returns false, so the error is handled without logging, for NOT_ENOUGH_MONEY in the
        /// purchase domain and for code 2 in the task domain. Every other error is logged.
        /// </summary>
        private bool CheckIfShouldLogError(Zalrelor.UnityCoreLib.Core.Error.IError error)
        {
            return !(error.domain == PurchaseErrorCode.domain && error.code == PurchaseErrorCode.NOT_ENOUGH_MONEY) &&
                !(error.domain == TaskErrorCode.domain && error.code == 2);
        }

        #endregion
    }

    /// <summary>
    /// Binds a transaction uid to a two-argument callback, giving ExecuteTask the one-argument
    /// handler it expects.
    /// </summary>
    struct PurchaseLoadForCheckout
    {
        private readonly string _transactionUid;
        private readonly Action<ITaskResult<ITask<object>, object>, string> _callback;

        public PurchaseLoadForCheckout(string transactionUid, Action<ITaskResult<ITask<object>, object>, string> callback)
        {
            this._transactionUid = transactionUid;
            this._callback = callback;
        }

        public void OnLoad(ITaskResult<ITask<object>, object> result)
        {
            this._callback(result, _transactionUid);
        }
    }
}
