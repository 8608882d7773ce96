/*
 * Constant keys that name remote settings entries for log sections and the app-rating level.
 */
namespace Zalrelor.Sherlock.Game.Controller.Settings
{
	public static class RemoteSettingsKey
	{
		public const string ADDITIONAL_LOG_SECTIONS = "AdditionalLogSections";
		public const string DISABLE_LOG_SECTIONS = "DisableLogSections";

		public const string RATE_APP_LEVEL = "RateAppLevel";
	}
}
