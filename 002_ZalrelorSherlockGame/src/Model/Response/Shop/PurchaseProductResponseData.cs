using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.Response.Shop
{
    /// <summary>
    /// Server reply to buying a product with in-game currency.
    /// </summary>
    public class PurchaseProductResponseData : IData
    {
        /// <summary>
        /// Списанное количество внутренней игровой валюты.
        /// </summary>
        public int withdraw;

        /// <summary>
        /// Идентификатор транзакции.
        /// </summary>
        public string transactionUid;
    }
}
