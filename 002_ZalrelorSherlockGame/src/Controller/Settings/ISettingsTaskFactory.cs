/*
 * Factory for settings UI tasks, each returned as a never-null ITask<object>. It covers showing
 * and hiding a given settings panel, showing the settings window, showing the enable-notification
 * window, and loading community icons.
 */
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Community;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using Zalrelor.Sherlock.Game.View.UI.Panel.Settings;
using Zalrelor.Sherlock.Game.View.UI.Window.Settings;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Settings
{
	public interface ISettingsTaskFactory : IFactory
	{
		[NotNull]
		ITask<object> CreateShowSettingsPanel(
			[NotNull] IUISettingsPanel panel);

		[NotNull]
		ITask<object> CreateHideSettingsPanel(
			[NotNull] IUISettingsPanel panel);

		/// <summary>
		/// Unlike the controller's parameterless CreateShowSettingsWindowTask, this needs the
		/// window and the player settings passed in.
		/// </summary>
		[NotNull]
		ITask<object> CreateShowSettingsWindow(
			[NotNull] IUISettingsWindow window,
			[NotNull] IPlayerSettings playerSettings);

		[NotNull]
		ITask<object> CreateShowEnableNotifyWindow(
			[NotNull] IUIEnableNotifyWindow window);

		[NotNull]
		ITask<object> CreateLoadCommunityIcons();
	}
}
