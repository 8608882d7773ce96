/*
 * Base for tasks that search the product array held in ISQLiteProductsData. DoExecute walks the
 * array in order, keeps the products whose purchase item the subclass's FilterPurchaseItem
 * accepts, and hands the list to GotProducts, which decides between success and failure. With
 * onlyFirst set, the scan stops at the first accepted product, so the list holds zero or one item.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Service.SQLite.Core;
using Zalrelor.Sherlock.Game.Service.SQLite.Data;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Purchase
{
    public abstract class SQLiteGetProductDataTaskBase<TResponseData> : SQLiteServiceTask<TResponseData> 
        where TResponseData : class
    {
        private ISQLiteProductsData _productsData;
        private bool _onlyFirst;

        public SQLiteGetProductDataTaskBase(
            [NotNull] ISQLiteController controller,
            [NotNull] ISQLiteProductsData productsData,
            bool onlyFirst = false)
            : base(controller)
        {
            if (productsData == null)
            {
                throw new ArgumentNullException("productsData");
            }

            _productsData = productsData;
            _onlyFirst = onlyFirst;
        }

        protected override void DoExecute()
        {
            var data = _productsData.products;
            // A null products array fails with productNotFound, whereas an empty array produces an
            // empty list and leaves the decision to GotProducts.
            if (data == null)
            {
                FailWith(
                    ServiceErrorCode.productNotFound,
                    "Products not defined in data",
                    Lang.serviceErrorProductNotFoundMsg);
                return;
            }

            var onlyFirst = _onlyFirst;
            var dataLen = data.Length;
            var foundedProducts = new List<ProductData>();
            for (var i = 0; i < dataLen; i++)
            {
                var product = data[i];
                // The filter sees only the purchase item, not the surrounding product data.
                if (FilterPurchaseItem(product.purchaseItem))
                {
                    foundedProducts.Add(product);
                    if (onlyFirst)
                    {
                        break;
                    }
                }
            }

            // GotProducts is called only while the task is still in its working phase.
            if (isWorkingPhase)
            {
                GotProducts(foundedProducts);
            }
        }

        protected abstract bool FilterPurchaseItem(PurchaseItemData item);
        protected abstract void GotProducts(IList<ProductData> list);

        protected override void DoInterrupt()
        {
        }
        
        protected override void WillDispose()
        {
            // Base teardown runs first, and then the products reference is released.
            base.WillDispose();
            _productsData = null;
        }
    }
}
