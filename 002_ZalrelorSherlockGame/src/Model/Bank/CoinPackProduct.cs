/*
 * Describes a purchasable pack of virtual coins: the purchase item goes to the IconProduct base,
 * while the coin amount and badge are kept here and exposed read-only. Disposal lets the base
 * clean up first, then resets the badge to None and the amount to zero.
 */
using Zalrelor.Sherlock.Game.Model.Product;
using Zalrelor.Sherlock.Game.Model.Purchase;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Bank
{
    public class CoinPackProduct : IconProduct, ICoinPackProduct
    {
        private uint _amountCoins;
        private ProductBadge _badge;

        public CoinPackProduct(
            [NotNull] IPurchaseItem item, 
            uint amountCoins, 
            ProductBadge badge = ProductBadge.None) : base(item)
        {
            _badge = badge;
            _amountCoins = amountCoins;
        }

        /// <inhertitdoc></inhertitdoc>
        public uint amountCoins => _amountCoins;

        /// <inhertitdoc></inhertitdoc>
        public ProductBadge badge => _badge;

        /// <inhertitdoc></inhertitdoc>
        public override string ToString()
        {
            // The badge is not part of this text.
            return $"CoinPackProduct{{purchaseItem={purchaseItem?.ToString() ?? "null"}, amountCoins={amountCoins}}}";
        }
        
        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();
            _badge = ProductBadge.None;
            _amountCoins = 0;
        }
    }
}
