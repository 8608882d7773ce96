using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.Response.Shop
{
    /// <summary>
    /// Server reply to the checkout of a purchase.
    /// </summary>
    public class CheckoutPurchasedProductResponseData : IData
    {
        /// <summary>
        /// Идентификатор закупленного продукта.
        /// </summary>
        public string productId;

        /// <summary>
        /// Идентификатор транзакции.
        /// </summary>
        public string transactionUid;
    }
}
