/*
 * Contract for the settings controller. Setup hands it its collaborators; it then exposes the
 * local settings and builds tasks that show or hide the settings panel, show the settings and
 * enable-notification windows, and load community icons. It also offers direct setters for sound,
 * music, notifications and shown key points, and opens support, rating and store review. Through
 * IOpenCommunityDataContext it also serves as the data context for opening a community.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Community;
using Zalrelor.Sherlock.Game.Model.Settings;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Panel.Settings;
using Zalrelor.Sherlock.Game.View.UI.Window.Settings;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Settings
{
	public interface ISettingsController : IController, IOpenCommunityDataContext
	{
		ILocalSettings localSettings { get; }

		/// <summary>
		/// Receives every manager, factory and service the controller works through, including the
		/// task factory and the community renderer factory; all ten are marked non-null.
		/// </summary>
		void Setup(
			[NotNull] IOptionsController optionsController,
			[NotNull] IWindowController windowController,
			[NotNull] IPlayerController playerController,
			[NotNull] IApplicationManager applicationManager,
			[NotNull] ILocalSettingsManager localSettingsManager,
			[NotNull] IRemoteSettingsManager remoteSettingsManager,
			[NotNull] ISettingsTaskFactory taskFactory,
			[NotNull] ILocalSettingsFactory localSettingsFactory,
			[NotNull] IDataRendererFactory<ICommunity> dataRendererFactory,
			[NotNull] IGameService gameService);

		/// <summary>
		/// The show and hide members return tasks instead of acting at once, so the caller decides
		/// when the panel change runs.
		/// </summary>
		[NotNull]
		ITask<object> CreateShowSettingsPanelTask(
			[NotNull] IUISettingsPanel panel);

		[NotNull]
		ITask<object> CreateHideSettingsPanelTask(
			[NotNull] IUISettingsPanel panel);

		[NotNull]
		ITask<object> CreateShowSettingsWindowTask();

		[NotNull]
		ITask<object> CreateShowEnableNotifyWindowTask();

		[NotNull]
		ITask<object> CreateLoadCommunityIcons();

		bool IsEnableNotifyWindowOpened();

		void SetSoundEnabled(bool value);

		void SetMusicEnabled(bool value);

		void SetShowedKeyPoints(ushort[] numPoints);

		void AddShowedKeyPoints(ushort[] numPoints);

		void SetNotifyEnabled(bool value);

		void OpenSupport();

		void OpenMark();

		void RequestStoreReview();
	}
}
