/*
 * Declares a purchasable coin pack: an icon product with a badge and a coin amount stored as uint,
 * so the amount is never negative.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Product;
using Zalrelor.Sherlock.Game.Model.Purchase;

namespace Zalrelor.Sherlock.Game.Model.Bank
{
    public interface ICoinPackProduct : IIconProduct
    {
        /// <summary>
        /// Значок.
        /// </summary>
        ProductBadge badge { get; }

        /// <summary>
        /// Количество монет.
        /// </summary>
        uint amountCoins { get; }
    }
}
