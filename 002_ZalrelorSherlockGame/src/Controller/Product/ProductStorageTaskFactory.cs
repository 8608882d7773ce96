/*
 * Builds the tasks of the product storage module. Dependencies are resolved from the
 * dependency-injection container each time a task is created rather than kept in fields. The
 * factory passes itself to LoadProductsWithTargetsTask. CreateLoadBoosterProducts first tries to
 * fill booster inventory items from products that are already loaded. It returns a loading task
 * only for the boosters still missing a product, and it matches boosters to products with
 * SetBoosterProduct.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Game.Service.EndPoint.Info;
using Zalrelor.Sherlock.Game.Service.EndPoint.Purchase;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Controller.Product
{
    /// <summary>
    /// Factory of tasks for module of repository.
    /// </summary>
    public class ProductStorageTaskFactory : FactoryByDependencyInjection, IProductStorageTaskFactory
    {
        public ProductStorageTaskFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
        {
        }

        public ITask<IRemoteModelList<TProduct>> CreateLoadProducts<TProduct>(PurchaseItemType type, IRemoteModelList<TProduct> remoteList)
            where TProduct : class, IProduct
        {
            return new LoadProductsTask<TProduct>(Resolve<IProductFactory>(), Resolve<IPurchaseService>(), Resolve<IInfoService>(), type, remoteList);
        }

        public ITask<IRemoteModelList<ProductData>> CreateLoadProductsData(PurchaseItemType type, IRemoteModelList<ProductData> remoteList)
        {
            return new LoadProductsDataTask(Resolve<IPurchaseService>(), Resolve<IInfoService>(), type, remoteList);
        }

        public ITask<IList<TProduct>> CreateLoadProductsWithTargets<TProduct, TTarget>(PurchaseItemType type, IList<TTarget> targets, IRemoteModelList<ProductData> remoteList)
            where TProduct : class, IProductWithTarget<TTarget>
            where TTarget : class, IProductTarget
        {
            // targets must be non-empty; null or empty throws ArgumentNullOrEmptyException before
            // any dependency is resolved.
            if (targets == null || targets.Count == 0)
            {
                throw new ArgumentNullOrEmptyException(nameof(targets), targets);
            }

            return new LoadProductsWithTargetsTask<TProduct, TTarget>(Resolve<IProductStorageController>(), this, type, targets, remoteList);
        }

        public ITask<TProduct> CreateLoadProduct<TProduct>(string uid)
            where TProduct : class, IProduct
        {
            // A null or empty uid is rejected before the storage controller is resolved.
            if (string.IsNullOrEmpty(uid))
            {
                throw new ArgumentNullOrEmptyException(nameof(uid), uid);
            }

            return new LoadProductTask<TProduct>(Resolve<IProductStorageController>(), uid);
        }

        public ITask<object> CreateLoadBoosterProducts(IReadOnlyList<IInventoryItem<BoosterType, IBoosterProduct>> boosters)
        {
            if (boosters != null)
            {
                var productStorageController = Resolve<IProductStorageController>();
                // FilterNotLoadedProducts returns null when every booster got its product from an
                // already loaded list. It returns an empty list when no booster needed a product.
                // Both cases end with this method returning null.
                boosters = productStorageController.FilterNotLoadedProducts<IInventoryItem<BoosterType, IBoosterProduct>, IBoosterProduct>(boosters, PurchaseItemType.Booster, SetBoosterProduct);

                if (boosters != null && boosters.Count > 0)
                {
                    // The remaining boosters are handed to a loading task that uses the same
                    // SetBoosterProduct matcher.
                    return new Zalrelor.Sherlock.Game.Controller.View.UI.LoadProductModelsTask<IInventoryItem<BoosterType, IBoosterProduct>, IBoosterProduct>(productStorageController, boosters, PurchaseItemType.Booster, SetBoosterProduct);
                }
            }

            return null;
        }

        public ITask<object> CreateInitializeInAppPurchase()
        {
            return Resolve<InitializeInAppPurchaseTask>();
        }

        private bool SetBoosterProduct(IRemoteModelList<IBoosterProduct> productList, IInventoryItem<BoosterType, IBoosterProduct> booster)
        {
            // Linear search for the first product whose type equals the booster's item. With
            // products of types [X, Y] and a booster whose item is Y, the second product is
            // assigned and true is returned. When nothing matches, the booster is left unchanged
            // and false is returned.
            for (int i = 0, iMax = productList.count; i < iMax; i++)
            {
                var product = productList[i];
                if (product != null && booster.item == product.type)
                {
                    booster.product = product;
                    return true;
                }
            }

            return false;
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
