using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Product;

namespace Zalrelor.Sherlock.Game.Model.Bank
{
    /// <summary>
    /// Coin pack definition; the coin amount is unsigned, so it can never be negative.
    /// </summary>
    public class CoinPackData : IData
    {
        /// <summary>
        /// Баадж.
        /// </summary>
        public ProductBadge badge { get; set; }

        /// <summary>
        /// Кол-во виртуальной валюты в упаковке.
        /// </summary>
        public uint amountCoins { get; set; }
    }
}
