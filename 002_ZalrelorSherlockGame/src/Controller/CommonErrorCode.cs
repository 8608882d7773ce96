/*
 * Integer error codes for the common error domain, meant to be matched together with the domain
 * string declared below.
 */
namespace Zalrelor.Sherlock.Game.Controller
{
	public class CommonErrorCode
	{
		public const int UNKNOWN = 0;
		public const int SETUP_IS_REQUIRED = 1;
		public const int invalidLogic = 2;
		public const int invalidData = 3;
		public const int lostData = 4;
		
		public static readonly string domain = "Zalrelor.Sherlock.Common";
	}
}
