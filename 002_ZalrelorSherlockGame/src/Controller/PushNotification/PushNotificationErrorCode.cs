/*
 * Integer codes 0 to 6 naming the ways a push-notification task can fail, such as failed or
 * missing initialization, disabled or disallowed notifications, failed setup or an enable window
 * that could not be shown, plus a domain string for grouping them.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
	/// <summary>
	/// Константы, которыми кодируются ошибки при генерации ITaskResult.
	/// </summary>
	public static class PushNotificationErrorCode
	{
		[PublicAPI] public const int UNKNOWN = 0;

		[PublicAPI] public const int INITIALIZE_FAILED = 1;
        
        [PublicAPI] public const int INITIALIZATION_IS_REQUIRED = 2;

		[PublicAPI] public const int NOTIFICATIONS_DISABLED = 3;
		
		[PublicAPI] public const int NOTIFICATIONS_DISALLOWED = 4;

		[PublicAPI] public const int NOTIFICATIONS_SETUP_FAILED = 5;
		
		[PublicAPI] public const int SHOW_ENABLE_NOTIFICATION_WINDOW_FAILED = 6;
		
		[PublicAPI] public static readonly string domain = "Zalrelor.Sherlock.PushNotification";
		
	}
}
