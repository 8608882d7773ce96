/*
 * Base for store windows that expose purchasable products, with helpers that turn optional
 * products into a compact list or null.
 */
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Purchase;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Window
{
    public abstract class UIStoreWindowBase<TCloseData>
        : UIWindow<TCloseData>,
            IUIStoreWindow<TCloseData>
    {
        public abstract IReadOnlyList<Model.Purchase.IProduct> products { get; }

        /// <summary>
        /// A single product becomes a one-element array; a null product gives null rather than an
        /// empty list.
        /// </summary>
        [CanBeNull]
        protected IReadOnlyList<Model.Purchase.IProduct> GetProducts([CanBeNull] Model.Purchase.IProduct item)
        {
            return item == null
                ? null
                : new[] {item};
        }

        /// <summary>
        /// Drops null entries and keeps the rest in order, so (a, null, b) yields [a, b]; when
        /// every entry is null, or none are passed, the result is null.
        /// </summary>
        [CanBeNull]
        protected IReadOnlyList<Model.Purchase.IProduct> GetProducts(params Model.Purchase.IProduct[] items)
        {
            var actualCount = 0;
            var originalCount = items.Length;

            // Not null item count.
            for (var i = 0; i < originalCount; i++)
                if (items[i] != null)
                    actualCount++;

            if (actualCount > 0)
            {
                var actualItems = new Model.Purchase.IProduct[actualCount];

                // The first pass sized the array exactly, so j reaches actualCount at the last
                // non-null item and the loop can end early.
                for (int i = 0, j = 0; i < originalCount && j < actualCount; i++)
                {
                    var item = items[i];
                    if (item != null)
                        actualItems[j++] = item;
                }

                return actualItems;
            }

            return null;
        }
    }
}
