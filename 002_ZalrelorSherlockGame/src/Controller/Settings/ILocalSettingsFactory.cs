/*
 * Declares a factory with one member, which creates a never-null local settings object.
 */
using Zalrelor.Sherlock.Game.Model.Settings;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Settings
{
	public interface ILocalSettingsFactory
	{
		[NotNull]
		ILocalSettings CreateLocalSettings();
	}
}
