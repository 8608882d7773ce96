/*
 * Integer error codes for UI failures, numbered from zero, together with the domain string that
 * groups them.
 */
namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
	public class UIErrorCode
	{
		public const int UNKNOWN = 0;
		public const int NOT_DEFINED = 1;
		public const int REQUIRED_VIEW_NOT_DEFINED = 2;
		public const int RESOURCES_LOAD_FAILED = 3;
		public const int SHOW_INFO_OVER_LOCATION_ANIMATION_FAILED = 4;

		public static readonly string domain = "Zalrelor.Sherlock.View.UI";
	}
}
