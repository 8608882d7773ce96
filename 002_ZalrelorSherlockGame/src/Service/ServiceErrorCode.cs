namespace Zalrelor.Sherlock.Game.Service
{
    /// <summary>
    /// Codes reported under the service error domain. The numbers follow the order of the
    /// service error messages, so every code keeps one meaning across the services.
    /// </summary>
    public static class ServiceErrorCode
    {
        public static readonly string domain = "Zalrelor.Sherlock.Service";

        public const int purchaseItemTypeNotSupported = 5;
        public const int cantConsumeProduct = 6;
        public const int productNotFound = 7;
        public const int invalidProductData = 9;
        public const int playerPurchasedItemInconsistent = 26;
    }
}
