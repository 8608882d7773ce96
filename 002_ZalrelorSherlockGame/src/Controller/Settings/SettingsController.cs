/*
 * Keeps the local settings model in step with the stored settings, shows the settings and
 * enable-notification windows, and opens the support, store and community links. Setup checks all
 * ten dependencies, builds the model and fills it from the local settings manager. It then
 * subscribes to remote settings, which reset the enabled log sections each time they load. Both
 * windows are created from prefabs on first use and reused after that. The task creators and the
 * sound, music and key-point setters all require Setup to have run.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Settings {
	public class SettingsController : Controller, ISettingsController, IOpenCommunityDataContext {
		//==== ISettingsTaskFactory
		[DisposeMode(DisposeModeType.Required)]
		private ISettingsTaskFactory _taskFactory;
		//====

		//==== ILocalSettings
		[DisposeMode(DisposeModeType.Required)]
		private Model.Settings.ILocalSettings _localSettings;
		//===

		//===== ICommunityDataRendererFactory
		[DisposeMode(DisposeModeType.Required)]
		private Game.View.Component.Data.IDataRendererFactory<Model.Community.ICommunity> _dataRendererFactory;
		//=======

		//==== IOptionsController
		private Options.IOptionsController _optionsController;
		//=====

		//==== IWindowController
		private Window.IWindowController _windowController;
		//=====

		//== IPlayerController
		private Player.IPlayerController _playerController;
		//==

		//=== ILocalSettingsManager
		private Component.Manager.ILocalSettingsManager _localSettingsManager;
		//===

		//=== IRemoteSettingsManager
		[DisposeMode(DisposeModeType.Required)]
		private Component.Manager.IRemoteSettingsManager _remoteSettingsManager;
		//===

		//== IApplicationManager
		private Component.Manager.IApplicationManager _applicationManager;
		//==

		//= IGameService
		private Service.EndPoint.Game.IGameService _gameService;
		//=

		[DisposeMode(DisposeModeType.Required)]
		private Game.View.UI.Window.Settings.IUISettingsWindow _settingsWindow;

		/// <summary>
		/// Created on first use by CreateShowEnableNotifyWindowTask and kept for reuse.
		/// IsEnableNotifyWindowOpened treats null as not open.
		/// </summary>
		[DisposeMode(DisposeModeType.Required)]
		private Game.View.UI.Window.Settings.IUIEnableNotifyWindow _enableNotifyWindow;

		public Model.Settings.ILocalSettings localSettings {
			get {
				return _localSettings;
			}
		}

		protected override LogSection defaultLogSection {
			get {
				return LogSection.Settings;
			}
		}

		#region Setup

		#region API
		/// <summary>
		/// Every dependency is null-checked before any field is set, so a failed Setup leaves the
		/// controller untouched. The model is filled from the local manager before remote settings
		/// are hooked up and SetupComplete is called.
		/// </summary>
		public void Setup(Options.IOptionsController optionsController,
			Window.IWindowController windowController,
			Player.IPlayerController playerController,
			Component.Manager.IApplicationManager applicationManager,
			Component.Manager.ILocalSettingsManager localSettingsManager,
			Component.Manager.IRemoteSettingsManager remoteSettingsManager,
			ISettingsTaskFactory taskFactory,
			ILocalSettingsFactory localSettingsFactory,
			Game.View.Component.Data.IDataRendererFactory<Model.Community.ICommunity> dataRendererFactory,
			Service.EndPoint.Game.IGameService gameService) {
			if (optionsController == null) {
				throw new ArgumentNullException("optionsController");
			}

			if (playerController == null) {
				throw new ArgumentNullException("playerController");
			}

			if (windowController == null) {
				throw new ArgumentNullException("windowController");
			}

			if (localSettingsManager == null) {
				throw new ArgumentNullException("localSettingsManager");
			}

			if (remoteSettingsManager == null) {
				throw new ArgumentNullException("remoteSettingsManager");
			}

			if (applicationManager == null) {
				throw new ArgumentNullException("applicationManager");
			}

			if (taskFactory == null) {
				throw new ArgumentNullException("taskFactory");
			}

			if (localSettingsFactory == null) {
				throw new ArgumentNullException("localSettingsFactory");
			}

			if (dataRendererFactory == null) {
				throw new ArgumentNullException("dataRendererFactory");
			}

			if (gameService == null) {
				throw new ArgumentNullException("gameService");
			}

			_optionsController = optionsController;
			_windowController = windowController;
			_playerController = playerController;

			_taskFactory = taskFactory;
			// The factory is used only here. The controller keeps the model it returns, not the
			// factory.
			_localSettings = localSettingsFactory.CreateLocalSettings();

			_localSettingsManager = localSettingsManager;
			_remoteSettingsManager = remoteSettingsManager;
			_dataRendererFactory = dataRendererFactory;
			_applicationManager = applicationManager;
			_gameService = gameService;

			// Local values are copied in before the remote subscription. InitializeRemoteSettings
			// also applies the current remote values at once instead of waiting for the first load
			// event.
			InitializeLocalSettings();
			InitializeRemoteSettings();

			SetupComplete();
		}

		public UnityCoreLib.Task.ITask<object> CreateShowSettingsPanelTask(Game.View.UI.Panel.Settings.IUISettingsPanel panel) {
			// The task factory field serves as the setup check, since only Setup sets it and
			// disposal clears it.
			if (_taskFactory == null) {
				throw new System.InvalidOperationException("Controller hasn't been setup yet!");
			}

			return _taskFactory.CreateShowSettingsPanel(panel);
		}

		public UnityCoreLib.Task.ITask<object> CreateHideSettingsPanelTask(Game.View.UI.Panel.Settings.IUISettingsPanel panel) {
			if (_taskFactory == null) {
				throw new System.InvalidOperationException("Controller hasn't been setup yet!");
			}

			return _taskFactory.CreateHideSettingsPanel(panel);
		}

		public UnityCoreLib.Task.ITask<object> CreateShowSettingsWindowTask() {
			if (_taskFactory == null) {
				throw new System.InvalidOperationException("Controller hasn't been setup yet!");
			}

			// The settings window is built from its prefab on the first request and given the
			// community renderer factory. Later calls reuse it until disposal.
			if (_settingsWindow == null) {
				_settingsWindow = this.CreateWindowFromPrefab<Game.View.UI.Window.Settings.IUISettingsWindow>(
					_windowController, _windowController.prefabProvider.settings);
				_settingsWindow.dataRendererFactory = _dataRendererFactory;
			}

			// This call shows the current player's settings, so a current player must exist when
			// it is made.
			return _taskFactory.CreateShowSettingsWindow(_settingsWindow, _playerController.current.settings);
		}

		public UnityCoreLib.Task.ITask<object> CreateShowEnableNotifyWindowTask() {
			CheckIsSetupCompleted();

			if (_enableNotifyWindow == null) {
				_enableNotifyWindow = this.CreateWindowFromPrefab<Game.View.UI.Window.Settings.IUIEnableNotifyWindow>(
					_windowController, _windowController.prefabProvider.enableNotifyWindow);
			}

			return _taskFactory.CreateShowEnableNotifyWindow(_enableNotifyWindow);
		}

		public UnityCoreLib.Task.ITask<object> CreateLoadCommunityIcons() {
			if (_taskFactory == null) {
				throw new System.InvalidOperationException("Controller hasn't been setup yet!");
			}

			return _taskFactory.CreateLoadCommunityIcons();
		}

		public bool IsEnableNotifyWindowOpened() {
			CheckIsSetupCompleted();
			// A window that was never created counts as closed without asking the window
			// controller.
			return _enableNotifyWindow != null && _windowController.IsWindowOpened(_enableNotifyWindow);
		}

		public void SetSoundEnabled(bool value) {
			CheckIsSetupCompleted();
			// The manager is written first and the model second, so if the manager throws, the
			// model keeps its old value.
			_localSettingsManager.SetSoundEnabled(value);
			_localSettings.isSoundEnabled = value;
		}

		public void SetMusicEnabled(bool value) {
			CheckIsSetupCompleted();
			_localSettingsManager.SetMusicEnabled(value);
			_localSettings.isMusicEnabled = value;
		}

		public void SetShowedKeyPoints(ushort[] numPoints) {
			CheckIsSetupCompleted();
			_localSettingsManager.SetShowedKeyPoints(numPoints);
			// The model is reloaded from the manager instead of being set to numPoints, so it
			// reflects whatever the manager stored.
			_localSettings.showedKeyPoints = _localSettingsManager.ShowedKeyPoints();
		}

		public void AddShowedKeyPoints(ushort[] numPoints) {
			CheckIsSetupCompleted();
			_localSettingsManager.AddShowedKeyPoints(numPoints);
			// After the add, the model receives the manager's full list, not just the points
			// passed in.
			_localSettings.showedKeyPoints = _localSettingsManager.ShowedKeyPoints();
		}

		/// <summary>
		/// Analytics record only the enabling. The player's flag changes only after the game
		/// service answers, in OnSetNotifyEnabled.
		/// </summary>
		public void SetNotifyEnabled(bool value) {
			if (value) {
				Analytics.SAnalytics.engagement.PushNotificationEnable();
			}

			_gameService.SetNotifyEnabled(value, OnSetNotifyEnabled);
		}

		public void OpenSupport() {
			_applicationManager.OpenUrl(_optionsController.options.supportUrl);
		}

		public void OpenMark() {
			_applicationManager.OpenUrl(_optionsController.options.applicationUrl);
		}

		public void RequestStoreReview() {
			Analytics.SAnalytics.engagement.RateAppExternal();

			// When the platform review request returns false, the application page from the
			// options is opened instead.
			if (!_applicationManager.RequestStoreReview()) {
				OpenMark();
			}
		}

		public void OpenCommunity(Model.Community.ICommunity community) {
			_applicationManager.OpenUrl(community.url);
		}
		#endregion
		#endregion

		protected override void DoManagedDispose() {
			// The handler is removed before the remote manager is disposed, so
			// OnRemoteSettingsLoad is no longer registered on it.
			_remoteSettingsManager?.RemoveOnComplete(OnRemoteSettingsLoad);
			_remoteSettingsManager?.Dispose();
			_remoteSettingsManager = null;

			_optionsController = null;
			_windowController = null;
			_playerController = null;

			_taskFactory?.Dispose();
			_taskFactory = null;

			((IDisposable)_localSettings)?.Dispose();
			_localSettings = null;

			_localSettingsManager?.Dispose();
			_localSettingsManager = null;

			((IDisposable)_dataRendererFactory)?.Dispose();
			_dataRendererFactory = null;

			_applicationManager = null;
			_gameService = null;

			_settingsWindow?.Dispose();
			_settingsWindow = null;

			_enableNotifyWindow?.Dispose();
			_enableNotifyWindow = null;
		}

		private void InitializeLocalSettings() {
			// Reads all three stored values into the model. Setup calls this once, and the setters
			// keep the values in step after that.
			_localSettings.isMusicEnabled = _localSettingsManager.IsMusicEnabled();
			_localSettings.isSoundEnabled = _localSettingsManager.IsSoundEnabled();
			_localSettings.showedKeyPoints = _localSettingsManager.ShowedKeyPoints();
		}

		private void InitializeRemoteSettings() {
			// The handler is registered before the first update, so a load that finishes later
			// still triggers UpdateRemoteSettings.
			_remoteSettingsManager.AddOnComplete(OnRemoteSettingsLoad);

			UpdateRemoteSettings();
		}

		private void OnSetNotifyEnabled(UnityCoreLib.Core.Result.IResult<Model.Response.BoolResponseData> res) {
			// On success, the player's flag takes the value returned by the server, which may
			// differ from the requested one. On error, an alert is shown and the flag is left
			// unchanged.
			if (res.error == null) {
				_playerController.current.settings.notifyEnabled = res.data.value;
			} else {
				_windowController.ShowErrorAlert(res.error);
			}
		}

		private void OnRemoteSettingsLoad(UnityCoreLib.Core.Result.IResult<bool> res) {
			// A failed remote load changes nothing and leaves the log sections set by the last
			// successful update.
			if (res.error == null) {
				UpdateRemoteSettings();
			}
		}

		private void UpdateRemoteSettings() {
			var manager = _remoteSettingsManager;
			UpdateLogByRemoteSettings(manager);
		}

		private void UpdateLogByRemoteSettings(
			[NotNull] Component.Manager.IRemoteSettingsManager manager) {
			Trace("Update log setting by remote setting");

			// Sections are reset to their defaults first, so each update starts from the same
			// base. Additions are applied next and disablings last, so a section named in both
			// lists ends up disabled.
			Diagnostic.Logging.LogUtil.SetDefaultEnabledSections();

			var arr = GetLogSections(manager, "AdditionalLogSections");
			if (arr != null) {
				Trace("Enable log sections: " + string.Join(", ", arr));
				Diagnostic.Logging.LogUtil.EnableSections(arr);
			}

			arr = GetLogSections(manager, "DisableLogSections");
			if (arr != null) {
				Trace("Disable log sections: " + string.Join(", ", arr));
				Diagnostic.Logging.LogUtil.DisableSections(arr);
			}
		}

		[CanBeNull]
		private string[] GetLogSections(
			[NotNull] Component.Manager.IRemoteSettingsManager manager, string key) {
			// A value such as "SQLite,Settings" yields two names, and the spaces are not trimmed.
			// A null or empty value yields null, so the caller skips that step.
			var str = manager.GetString(key);

			if (!string.IsNullOrEmpty(str)) {
				return str.Split(',');
			} else {
				return null;
			}
		}
	}
}
