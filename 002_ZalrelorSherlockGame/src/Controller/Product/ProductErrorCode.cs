/*
 * Holds the error domain string and integer codes used by the product tasks; a failure is
 * identified by this domain together with one of these codes.
 */
namespace Zalrelor.Sherlock.Game.Controller.Product
{
    public static class ProductErrorCode
    {
        /// <summary>
        /// Returned as errorDomain by both product load tasks.
        /// </summary>
        public static readonly string domain = "Zalrelor.Sherlock.Product";

        public const int UNKNOWN = 0;
        public const int NOT_FOUND = 1;
        public const int LOAD_FAILED = 2;
        public const int INVALID_RESULT_TYPE = 3;
        public const int CANT_CREATE_PRODUCT_BY_DATA = 4;
        public const int UNIQUE_REQUIRED = 5;
        public const int LOAD_PRODUCT_PRICES_FAILED = 5;
        public const int LOAD_PRODUCTS_WITH_TARGETS_FAILED = 6;
        public const int GANT_GET_STORED_PRODUCT_WITH_TARGET = 7;
        public const int UNABLE_TO_LOAD_PRICES = 8;
        public const int PURCHASE_SERVICE_INITIALIZE_FAILED = 9;
    }
}
