/*
 * Error domain and numeric codes that the purchase tasks pass to their failure calls, for example
 * PRODUCT_NOT_FOUND when a product lookup returns null.
 */
namespace Zalrelor.Sherlock.Game.Controller.InAppPurchasing
{
	public static class InAppErrorCode
	{
		public static readonly string domain = "Zalrelor.Sherlock.Zalrelor.Sherlock.Purchase";

		public const int UNKNOWN = 0;
		public const int INITIALIZE_FAILED = 1;
		public const int PURCHASE_FAILED = 2;
		public const int PRODUCT_NOT_FOUND = 3;
		public const int FETCH_FAILED = 4;
		public const int INITIALIZATION_IS_REQUIRED = 5;
		public const int PRODUCT_NOT_AVAILABLE = 6;
	}
}
