/*
 * Selects every product whose purchase item has the given type, or every product when the type is
 * None, and succeeds with that list, which may be empty. The base task does the scan; this class
 * supplies the filter and passes the list on unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Service.SQLite.Data;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Purchase
{
    public class SQLiteGetProductDataListByTypeTask : SQLiteGetProductDataTaskBase<IList<ProductData>>
    {
        private PurchaseItemType _purchaseItemType;

        public SQLiteGetProductDataListByTypeTask(
            [NotNull] ISQLiteController controller,
            [NotNull] ISQLiteProductsData productsData,
            PurchaseItemType purchaseItemType)
            : base(controller, productsData)
        {
            // Values outside the enum's declared members, such as an arbitrary int cast to
            // PurchaseItemType, throw InvalidEnumArgumentException.
            if (!PurchaseItemType.IsDefined(typeof(PurchaseItemType), purchaseItemType))
            {
                throw new InvalidEnumArgumentException(
                    "purchaseItemType", (int) purchaseItemType, typeof(PurchaseItemType));
            }

            _purchaseItemType = purchaseItemType;
        }

        protected override bool FilterPurchaseItem(PurchaseItemData item)
        {
            // None works as a wildcard that matches every item type.
            return item.type == _purchaseItemType || _purchaseItemType == PurchaseItemType.None;
        }

        protected override void GotProducts(IList<ProductData> list)
        {
            Succeed(list);
        }
        
        protected override void DoManagedDispose()
        {
            _purchaseItemType = PurchaseItemType.None;
        }
    }
}
