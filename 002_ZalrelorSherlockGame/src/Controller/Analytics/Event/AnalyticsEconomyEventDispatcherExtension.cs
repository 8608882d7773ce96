/*
 * Sends a store-open event for a product list whenever a product's currency differs from the last
 * one seen for its item type. It uses a static dictionary that is reused across calls and cleared
 * at the end.
 */
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Purchase;

namespace Zalrelor.Sherlock.Game.Controller.Analytics.Event
{
    public static class AnalyticsEconomyEventDispatcherExtension
    {
        private static IDictionary<PurchaseItemType, CurrencyType> _buffer;

        public static void StoreOpen(this IAnalyticsEconomyEventDispatcher dispatcher,
            IReadOnlyList<IProduct> products)
        {
            var t = _buffer ?? (_buffer = new Dictionary<PurchaseItemType, CurrencyType>());

            for (int i = 0, count = products.Count; i < count; i++)
            {
                var p = products[i];
                var type = p.purchaseItem.type;
                var currency = p.purchaseItem.price.currency.type;
                // Example: currencies Soft, Soft, Real for one item type send Soft and then Real,
                // skipping the second Soft.
                if (!t.ContainsKey(type) || t[type] != currency)
                {
                    dispatcher.StoreOpen(type, currency);
                    t[type] = currency;
                }
            }
            t.Clear();
        }
    }
}
