/*
 * Holds the error domain string and the integer codes that Facebook tasks pass to FailWith. For
 * example, code 1 is used when the SDK still reports itself uninitialized after Init.
 */
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Facebook
{
    public static class FacebookErrorCode
    {
        public static readonly string domain = "Zalrelor.Sherlock.Facebook";

        public const int UNKNOWN = 0;
        public const int INITIALIZE_FAILED = 1;
        public const int LOGIN_FAILED = 2;
        public const int REFRESH_TOKEN_FAILED = 3;
        public const int INITIALIZATION_IS_REQUIRED = 4;
        public const int MISSING_REQUIRED_PERMISSIONS = 5;
        public const int MISSING_ACCESS_TOKEN = 6;
    }
}
