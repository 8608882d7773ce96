/*
 * Looks up a single product by the uid of its purchase item, and fails with productNotFound when
 * none matches. Passing onlyFirst as true to the base stops the scan at the first match, so
 * GotProducts receives at most one entry.
 */
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Service.SQLite.Data;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Purchase
{
    public class SQLiteGetProductDataTask : SQLiteGetProductDataTaskBase<ProductData>
    {
        private string _productUid;

        public SQLiteGetProductDataTask(
            [NotNull] ISQLiteController controller,
            [NotNull] ISQLiteProductsData productsData,
            [NotNull, NotEmpty] string productUid)
            : base(controller, productsData, true)
        {
            // Both null and the empty string are rejected, because an empty uid is not a usable
            // lookup key.
            if (string.IsNullOrEmpty(productUid))
            {
                throw new ArgumentNullOrEmptyException("productUid", productUid);
            }

            _productUid = productUid;
        }

        protected override bool FilterPurchaseItem(PurchaseItemData item)
        {
            // Plain string equality: the match is exact and case-sensitive.
            return item.uid == _productUid;
        }

        protected override void GotProducts(IList<ProductData> list)
        {
            // An empty list means no product carried this uid.
            if (list.Count == 0)
            {
                FailWith(
                    ServiceErrorCode.productNotFound,
                    "Product with uid <" + _productUid + "> not found",
                    Lang.serviceErrorProductNotFoundMsg);

                return;
            }

            Succeed(list[0]);
        }
        
        protected override void DoManagedDispose()
        {
            _productUid = null;
        }
    }
}
