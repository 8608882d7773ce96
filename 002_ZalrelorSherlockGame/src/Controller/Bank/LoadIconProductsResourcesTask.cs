/*
 * Loads the icon sprites for every stored product of one purchase item type. DoExecute reads the
 * product list from storage and gives each product its icon resource reference. It queues a load
 * for each icon in one TaskSequence and runs that sequence as a child task. The task succeeds when
 * the sequence finishes without an error. It fails with INCOMPATIBLE_PRODUCT_TYPE when storage
 * throws an ArgumentException for the type, with PRODUCTS_ARE_NOT_LOADED when the list is empty,
 * and with LOAD_FAILED, carrying the child's error, when the sequence fails.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Diagnostic;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Bank
{
    public class LoadIconProductsResourcesTask<TIconProduct> : TaskBase
    where TIconProduct : class, IIconProduct
    {
        /// <summary>
        /// Chosen at construction and never None while the task is live. Dispose resets it to None.
        /// </summary>
        private PurchaseItemType _itemType;
        private IResourceController _resourceController;
        private IProductStorageController _productStorageController;

        public LoadIconProductsResourcesTask(
            [NotNull] IProductStorageController productStorageController,
            [NotNull] IResourceController resourceController,
            PurchaseItemType itemType)
        {
            if (productStorageController == null)
                throw new ArgumentNullException(nameof(productStorageController));
            if (resourceController == null)
                throw new ArgumentNullException(nameof(resourceController));
            if (itemType == PurchaseItemType.None)
                throw new ArgumentException("Invalid item type", nameof(itemType));

            _itemType = itemType;
            _resourceController = resourceController;
            _productStorageController = productStorageController;
        }

        protected override string errorDomain
        {
            get { return BankErrorCode.domain; }
        }

        protected override LogSection defaultLogSection
        {
            get
            {
                return LogSection.Bank;
            }
        }

        protected override void DoExecute()
        {
            IRemoteModelList<TIconProduct> products;
            try
            {
                // Only ArgumentException is turned into a task failure here. Any other exception
                // from storage propagates.
                products = _productStorageController.GetProducts<TIconProduct>(_itemType);
            }
            catch (ArgumentException ex)
            {
                FailWithException(BankErrorCode.INCOMPATIBLE_PRODUCT_TYPE,
                    "Incompitable product type",
                    Lang.bankErrorIncompatibleProductTypeMsg,
                    ex);
                // Returning here keeps the code from reading an unassigned product list.
                return;
            }

            var count = products.count;
            // An empty list counts as not loaded, so the products must be loaded before this task
            // runs.
            if (count > 0)
            {
                var seq = new TaskSequence();
                for (var i = 0; i < count; i++)
                {
                    var product = products[i];
                    // Icons are numbered from 1 by list position: the product at index 0 gets
                    // CoinPackIcon(1), and the one at index 2 gets CoinPackIcon(3).
                    var asset = Asset.CoinPackIcon((ushort)(i + 1));

                    // Each product receives its resource reference now, while the sequence below
                    // loads the same asset.
                    product.iconRes = _resourceController.GetResource<ISprite>(asset);
                    seq.Add(_resourceController.CreateLoadResource<ISprite>(asset));
                }

                // Completion is handled in OnLoadResourcesCompleted, which runs once for the whole
                // sequence rather than once per icon.
                ExecuteChildTask(seq, OnLoadResourcesCompleted);
            }
            else
            {
                FailWith(BankErrorCode.PRODUCTS_ARE_NOT_LOADED,
                    "Requested products haven't been loaded yet!",
                    Lang.bankErrorProductsAreNotLoadedMsg);
            }
        }

        /// <summary>
        /// A null error means every load in the sequence finished, so the task succeeds. Otherwise
        /// the child's error is wrapped under LOAD_FAILED.
        /// </summary>
        private void OnLoadResourcesCompleted(ITaskResult<ITask<object>, object> r)
        {
            if (r.error == null)
                Succeed();
            else
                FailWith(BankErrorCode.LOAD_FAILED, "Load product icons failed",
                    Lang.bankErrorLoadFailedMsg, r.error);
        }

        #region IDisposable members
        protected override void DoManagedDispose()
        {
            _itemType = PurchaseItemType.None;
            _resourceController = null;
            _productStorageController = null;
        }
        #endregion

        protected override void DoInterrupt()
        {
        }
    }
}
