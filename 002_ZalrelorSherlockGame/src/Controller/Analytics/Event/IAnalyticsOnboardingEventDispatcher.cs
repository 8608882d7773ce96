namespace Zalrelor.Sherlock.Game.Controller.Analytics.Event
{
	/// <summary>
	/// Onboarding events; no onboarding event is sent yet.
	/// </summary>
	public interface IAnalyticsOnboardingEventDispatcher
	{
	}
}
