namespace Zalrelor.Sherlock.Game.Controller.Purchase
{
    public static class PurchaseErrorCode
    {
		/// <summary>
		/// Errors are identified by domain and code together; the same code numbers exist in other
		/// domains.
		/// </summary>
		public static readonly string domain = "Zalrelor.Sherlock.Purchase";

        /// <summary>
        /// Неизвестная ошибка
        /// </summary>
        public const int UNKNOWN = 0;

        /// <summary>
        /// Недостаточно денег
        /// </summary>
        public const int NOT_ENOUGH_MONEY                        = 1;

        /// <summary>
        /// Ошибка запроса реального из магазина
        /// </summary>
        public const int REAL_PURCHASE_PRODUCT_REQUEST_FAILED = 2;

        /// <summary>
        /// Ошибка запроса реального из магазина
        /// </summary>
        public const int COINS_PURCHASE_PRODUCT_REQUEST_FAILED = 3;

        /// <summary>
        /// Ошибка при запросе оплаты, не найден соответствующий обработчик
        /// </summary>
        public const int PRODUCT_CHECKOUT_FAILED_PURCHASE_CHECKOUT_NOT_FOUND = 4;

        /// <summary>
        /// Ошибка, т.к. продукт не относится к реальному
        /// </summary>
        public const int PURCHASE_FAILED_INVALID_CURRENCY_TYPE    = 5;

        /// <summary>
        /// Недостаточно монет
        /// </summary>
        public const int PLAYER_HAS_NOT_ENOUGH_MONEY = 6;
    }
}
