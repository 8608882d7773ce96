using System;

namespace Zalrelor.Sherlock.Game.Controller.Analytics.Event
{
	/// <summary>
	/// Sends every category of analytics events; SAnalytics hands out the same dispatcher for each
	/// category.
	/// </summary>
	public interface IAnalyticsEventDispatcher : IAnalyticsApplicationEventDispatcher,
		IAnalyticsEconomyEventDispatcher,
		IAnalyticsEngagementEventDispatcher,
		IAnalyticsOnboardingEventDispatcher,
		IAnalyticsProgressionEventDispatcher,
		IAnalyticsDebugEventDispatcher,
		IDisposable
	{
	}
}
