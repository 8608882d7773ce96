using Zalrelor.Sherlock.Game.Model.Social;

namespace Zalrelor.Sherlock.Game.Controller.Analytics.Event
{
	/// <summary>
	/// Social login, notification and app rating events.
	/// </summary>
	public interface IAnalyticsEngagementEventDispatcher
	{
		/// <summary>
		/// Осуществляет событие социального входа.
		/// </summary>
		void SocialLogin(SocialNetwork network);

		/// <summary>
		/// Осуществляет событие push_notification_enable.
		/// </summary>
		void PushNotificationEnable();

		/// <summary>
		/// Осуществляет событие rate_app.
		/// </summary>
		void RateApp(int stars);

		/// <summary>
		/// Осуществляет событие rate_app_external.
		/// </summary>
		void RateAppExternal();
	}
}
