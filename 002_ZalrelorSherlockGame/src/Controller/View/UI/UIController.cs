/*
 * Connects the game's user interface view to the other controllers and forwards transition and
 * screen tasks to a UI task factory. Setup must run once before the rest. It stores the
 * dependencies, creates the holders and captures the main preloader with the controller itself as
 * owner; OnApplicationStarted later releases that capture. Preloaders and location-screen elements
 * are shown, hidden or locked through holder-by-owner objects. A hidden or disabled state is
 * applied when the first owner captures and reverted when no owner is left. Cover changes per
 * window each build a fresh task sequence that replaces any running one and switch input
 * interaction off or on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Hint;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Player.Lives;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Bank;
using Zalrelor.Sherlock.Game.Controller.Notebook;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Hint.Mission;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Preloader;
using Zalrelor.Sherlock.Game.View.UI.Screen;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Stars;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.View.UI.Panel.Goal;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Holder;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
	/// <summary>
	/// Public members depend on Setup having stored the view and factories; most of them guard with
	/// CheckIsSetupCompleted or a null check on _taskFactory.
	/// </summary>
	public class UIController : Controller, IUIController
	{
		/// <summary>
		/// Passed with the interval below to mainPreloader.ShowLoading in OnApplicationStartup,
		/// together with the application version.
		/// </summary>
		private const int SHOW_PRELOADER_HINT_TIMEOUT_SECONDS = 7;

		private const int SHOW_PRELOADER_HINT_INTERVAL_SECONDS = 15;
		private IUserInterfaceView _uiView;
		private INotebookController _notebookController;
		private Game.Controller.Player.IPlayerController _playerController;
		private ILivesController _livesController;
		private IWindowController _windowController;

		/// <summary>
		/// Fields marked Required here are the ones DoManagedDispose disposes explicitly rather
		/// than only setting to null.
		/// </summary>
		[DisposeMode(DisposeModeType.Required)]
		private IUITaskFactory _taskFactory;
		private ICommonTaskFactory _commonTaskFactory;
		private IBankController _bankController;
		private ISettingsController _settingsController;
		private IGameController _gameController;
		private IInputController _inputController;
		private IAudioController _audioController;
		private IHintController _hintController;

		/// <summary>
		/// Holds one cover mode per window with an active cover; after a removal the mode of the
		/// entry returned by Last() is shown again.
		/// </summary>
		private Dictionary<IUIWindow, CoverMode> _coverStates = new Dictionary<IUIWindow, CoverMode>();

		[DisposeMode(DisposeModeType.Required)]
		private IHolderByOwner _preloadersHolder;

		[DisposeMode(DisposeModeType.Required)]
		private IHolderByOwner _hideLocationScreenTopUIHolder;

		[DisposeMode(DisposeModeType.Required)]
		private IHolderByOwner _hideLocationShadowsCoverHolder;

		[DisposeMode(DisposeModeType.Required)]
		private IHolderByOwner _hideLocationScreenBottomUIHolder;

		[DisposeMode(DisposeModeType.Required)]
		private IHolderByOwner _disableLocationScreenTopUIHolder;

		/// <summary>
		/// The cover sequence started by the latest SetupCoverTask call; kept so a newer change can
		/// interrupt it while it is still executing.
		/// </summary>
		private ITaskSequence<object> _coverTask;
		private ITask<object> _settingsWindowTask;
		private ITask<object> _starsPopupWindowTask;

		private IUINewMissionHint _missionHint;
		private IUIStarsPopupWindow _starsPopupWindow;

		/// <summary>
		/// Starts as Location, so assigning Location before any other value raises no
		/// ScreenChanged.
		/// </summary>
		private Screen _currentScreen = Screen.Location;

		private IApplicationManager _applicationManager;
		private IAnimationController _animationController;

		private bool _isApplicationStarted;
		private ICoroutineRunner _coroutineRunner;

		public event EventHandler<Screen> ScreenChanged;
		public event EventHandler PreloaderStateChanged;

		public IUserInterfaceView uiView
		{
			get
			{
				return _uiView;
			}
		}

		public Screen currentScreen
		{
			get
			{
				return _currentScreen;
			}
			set
			{
				// Assigning the screen that is already current is a no-op, so listeners only hear
				// real transitions.
				if (_currentScreen != value)
				{
					_currentScreen = value;
					ScreenChanged?.Invoke(
						this,
						_currentScreen);
				}
			}
		}

		public bool isPreloaderActive
		{
			get
			{
				// True while any owner still holds any preloader; false before Setup and after
				// dispose, when the holder is null.
				return _preloadersHolder != null && !_preloadersHolder.IsEmpty();
			}
		}

		protected override LogSection defaultLogSection
		{
			get
			{
				return LogSection.UI;
			}
		}

		public Animation.IUIAnimationFactory animationFactory
		{
			get
			{
				// Read through the animation controller on every access, so callers get whichever
				// factory is current at that moment.
				return _animationController.currentUIAnimationFactory;
			}
		}

		//------------- Executable methods--------------------------------------

		public void Setup(
			INotebookController notebookController,
			Game.Controller.Player.IPlayerController playerController,
			ILivesController livesController,
			IWindowController windowController,
			ISettingsController settingsController,
			IGameController gameController,
			IInputController inputController,
			IBankController bankController,
			IAudioController audioController,
			IAnimationController animationController,
			IHintController hintController,
			IApplicationManager applicationManager,
			IUITaskFactory taskFactory,
			ICommonTaskFactory commonTaskFactory,
			ICoroutineRunner coroutineRunner,
			IUserInterfaceView userInterfaceView)
		{
			if (notebookController == null) throw new ArgumentNullException("notebookController");
			if (playerController == null) throw new ArgumentNullException("playerController");
			if (livesController == null) throw new ArgumentNullException("livesController");
			if (windowController == null) throw new ArgumentNullException("windowController");
			if (settingsController == null) throw new ArgumentNullException("settingsController");
			if (gameController == null) throw new ArgumentNullException("gameController");
			if (animationController == null) throw new ArgumentNullException("animationController");
			if (hintController == null) throw new ArgumentNullException("hintController");
			if (userInterfaceView == null) throw new ArgumentNullException("userInterfaceView");
			if (taskFactory == null) throw new ArgumentNullException("taskFactory");
			if (commonTaskFactory == null) throw new ArgumentNullException("commonTaskFactory");
			if (inputController == null) throw new ArgumentNullException("inputController");
			if (bankController == null) throw new ArgumentNullException("bankController");
			if (audioController == null) throw new ArgumentNullException("audioController");
			if (coroutineRunner == null) throw new ArgumentNullException("coroutineRunner");
			// The repeat-setup guard sits among the argument checks, so a null argument listed
			// above it throws ArgumentNullException even on a second call.
			if (_uiView != null || _taskFactory != null)
				throw new InvalidOperationException("Controller has been initialized already!");
			if (applicationManager == null) throw new ArgumentNullException("applicationManager");
			
			_uiView = userInterfaceView;
			_playerController = playerController;
			_livesController = livesController;
			_notebookController = notebookController;
			_windowController = windowController;
			_gameController = gameController;

			_taskFactory = taskFactory;
			_commonTaskFactory = commonTaskFactory;
			_inputController = inputController;
			_bankController = bankController;
			_settingsController = settingsController;
			_audioController = audioController;
			_hintController = hintController;
			_coroutineRunner = coroutineRunner;

			_applicationManager = applicationManager;
			_animationController = animationController;

			//Create Holders
			_preloadersHolder = new HolderByOwner();
			_hideLocationScreenTopUIHolder = new HolderByOwner();
			_hideLocationScreenBottomUIHolder = new HolderByOwner();
			_disableLocationScreenTopUIHolder = new HolderByOwner();
			_hideLocationShadowsCoverHolder = new HolderByOwner();

			// The UI sounds receive the audio controller before the main preloader is shown.
			userInterfaceView.uiSounds.SetAudioController(audioController);

			//------------set up UI-------------
			userInterfaceView.fillCover.Setup(userInterfaceView.uiCamera);

			var mainPreloader = _uiView.mainPreloader;

			if (mainPreloader != null)
			{
				// The controller is the owner of this capture, and only OnApplicationStarted
				// releases it with the same owner, so the main preloader stays captured until
				// startup completes.
				ShowPreloader(mainPreloader, this, "UIController#Setup");
			}
			else
			{
				// Reached after all dependencies and holders are already stored, so SetupComplete
				// is never called and later setup checks fail.
				throw new ArgumentException("Main preloader is not set", "userInterfaceView");
			}

			SetupComplete();
		}

		public void OnApplicationStartup()
		{
			// Runs only the loading display of the main preloader; the capture was already made in
			// Setup.
			CheckIsSetupCompleted();

			// Предварительно показываем прелоадер, остальные прелоадеры инициализируются позже
			_uiView.mainPreloader.ShowLoading(_coroutineRunner, SHOW_PRELOADER_HINT_TIMEOUT_SECONDS,
				SHOW_PRELOADER_HINT_INTERVAL_SECONDS, _applicationManager.version);
		}

		public void OnApplicationStartupFailed()
		{
			CheckIsSetupCompleted();

			// Прелоадер может быть не проинициализирован, 
			// поэтому напрямую его выключаем здесь
			_uiView.mainPreloader.HideLoading();
		}
		
		public void OnApplicationStarted()
		{
			CheckIsSetupCompleted();

			// The flag is cleared only in DoManagedDispose, so a second start on the same instance
			// throws.
			if(_isApplicationStarted)
				throw new InvalidOperationException("Repeated call OnApplicationStarted");

			_isApplicationStarted = true;
			
			var mainPreloader = _uiView.mainPreloader;
			
			// Loading is stopped first; the release below deactivates the view only if no other
			// owner still holds the main preloader.
			_uiView.mainPreloader.HideLoading();
			
			// Скрываем прелоадер только при старте
			// В остальных случаях скрывать его должны наружу
			HidePreloader(
				mainPreloader,
				this,
				"UIController#OnApplicationStarted",
				ignoreCount: false);
		}

		public void OnReadyUIView()
		{
			// Инициируем кнопки панелей
			var locationScreenView = _uiView.locationScreen.uiView;
			// Has no setup check and reads _livesController and _playerController, so it must be
			// called after Setup.
			locationScreenView.notebookButton.AddTriggerCallback(OnNotebookButtonTriggered);

			var livesPanel = locationScreenView.livesPanel;
			livesPanel.source = _livesController.lives;
			// The null-conditional skips the callback when a panel has no value display; the cash
			// and stars panels behave the same way.
			livesPanel.valueDisplay?.addTrigger.AddTriggerCallback(OnAddLivesPanelTriggered);

			var cashPanel = locationScreenView.cashPanel;
			cashPanel.source = _playerController.current;
			cashPanel.valueDisplay?.addTrigger.AddTriggerCallback(OnAddCashPanelTriggered);

			var starsPanel = locationScreenView.starsPanel;
			// The stars panel shares the current player object with the cash panel as its source.
			starsPanel.source = _playerController.current;
			starsPanel.valueDisplay?.addTrigger.AddTriggerCallback(OnStarsPanelTriggered);

			locationScreenView.settingsButton.AddTriggerCallback(OnLocationSettingsButtonTriggered);
			locationScreenView.playButton.AddTriggerCallback(OnPlayButtonTriggered);
		}

		public void ShowPreloader(IPreloaderView preloaderView, object owner, string reason)
		{
			if (preloaderView == null) throw new ArgumentNullException("preloaderView");

			// The active state is sampled before and after the capture, so PreloaderStateChanged
			// fires only on a false-to-true switch; showing a second preloader while one is
			// already held raises nothing.
			var oldActive = isPreloaderActive;

			EnableWithCapture(
				preloaderView,
				owner,
				reason,
				_preloadersHolder,
				preloaderView.SetActive);

			if (isPreloaderActive != oldActive)
			{
				RaisePreloaderStateChanged();
			}
		}

		/// <summary>
		/// Mirrors ShowPreloader: the event fires only when the last capture in the holder goes
		/// away, and ignoreCount is passed to the holder unchanged.
		/// </summary>
		public void HidePreloader(IPreloaderView preloaderView, object owner, string reason, bool ignoreCount = false)
		{
			if (preloaderView == null) throw new ArgumentNullException("preloaderView");

			var oldActive = isPreloaderActive;

			DisableWithCapture(
				preloaderView,
				owner,
				reason,
				_preloadersHolder,
				preloaderView.SetActive,
				ignoreCount);

			if (isPreloaderActive != oldActive)
			{
				RaisePreloaderStateChanged();
			}
		}

		public bool isScreenElementsShown(ScreenUIElementType types)
		{
			// None is rejected; any other value is tested by flag bits, and a value with neither
			// bit set returns true.
			if (types == ScreenUIElementType.None)
				throw new InvalidEnumArgumentException("types", (int)(types), typeof(ScreenUIElementType));

			bool result = true;

			// Results are combined with AND, so for Top plus Bottom the answer is true only if
			// neither hide holder has a capture.
			if ((types & ScreenUIElementType.LocationScreenTop) > 0)
			{
				result &= _hideLocationScreenTopUIHolder.IsEmpty();
			}

			if ((types & ScreenUIElementType.LocationScreenBottom) > 0)
			{
				result &= _hideLocationScreenBottomUIHolder.IsEmpty();
			}

			return result;
		}

		public void HideLocationScreenTopElements(object owner, string reason)
		{
			// Hiding is modelled as enabling a hidden state; the controller itself is the captured
			// key, so every owner shares one capture and the first one switches the views.
			EnableWithCapture(
				this,
				owner,
				reason,
				_hideLocationScreenTopUIHolder,
				SetLocationScreenTopElementsHide);
		}

		public void ShowLocationScreenTopElements(object owner, string reason, bool ignoreCount = false)
		{
			DisableWithCapture(
				this,
				owner,
				reason,
				_hideLocationScreenTopUIHolder,
				SetLocationScreenTopElementsHide,
				ignoreCount);
		}

		public void DisableLocationScreenTopElementsInteraction(object owner, string reason)
		{
			// Uses its own holder, so disabling interaction and hiding the same top elements are
			// tracked independently.
			EnableWithCapture(
				this,
				owner,
				reason,
				_disableLocationScreenTopUIHolder,
				SetLocationScreenTopElementsDisabled);
		}

		public void EnableLocationScreenTopElementsInteraction(object owner, string reason, bool ignoreCount = false)
		{
			DisableWithCapture(
				this,
				owner,
				reason,
				_disableLocationScreenTopUIHolder,
				SetLocationScreenTopElementsDisabled,
				ignoreCount);
		}

		public void HideLocationScreenBottomElements(object owner, string reason)
		{
			EnableWithCapture(
				this,
				owner,
				reason,
				_hideLocationScreenBottomUIHolder,
				SetLocationScreenBottomElementsHide);
		}

		public void ShowLocationScreenBottomElements(object owner, string reason, bool ignoreCount = false)
		{
			DisableWithCapture(
				this,
				owner,
				reason,
				_hideLocationScreenBottomUIHolder,
				SetLocationScreenBottomElementsHide,
				ignoreCount);
		}

		public void HideLocationShadowsCover(object owner, string reason)
		{
			EnableWithCapture(
				this,
				owner,
				reason,
				_hideLocationShadowsCoverHolder,
				SetLocationShadowsCoverHide);
		}

		public void ShowLocationShadowsCover(object owner, string reason, bool ignoreCount = false)
		{
			DisableWithCapture(
				this,
				owner,
				reason,
				_hideLocationShadowsCoverHolder,
				SetLocationShadowsCoverHide,
				ignoreCount);
		}

		public void SetActionsShowed(bool actionsShowed)
		{
			ILocationScreenUIView view = _uiView.locationScreen?.uiView;
			// Returns quietly when the location screen or its view is not there.
			if (view == null) return;

			view.SetActionsShowed(actionsShowed);
		}

		private void EnableWithCapture(
			[NotNull]
			object capturedObject, 
			[NotNull]
			object owner,
			[NotNull]
			string reason,
			[NotNull]
			IHolderByOwner holder, 
			[NotNull]
			Action<bool> enableAction,
			[CallerMemberName]
			string callerName = null)
		{
			if (owner == null) throw new ArgumentNullException("owner");
			if (string.IsNullOrEmpty(reason))
				throw new ArgumentNullOrEmptyException("reason", reason);

			// CallerMemberName makes the trace name the public method, for example
			// "HideLocationScreenTopElements - EnableWithCapture: reason".
			Trace(callerName + " - EnableWithCapture: " + reason);

			// Captured state is read before capturing, so enableAction(true) runs only for the
			// first owner; with owners A then B, only A's call changes the views.
			var oldState = holder.IsCaptured(capturedObject);

			holder.Capture(capturedObject, owner);

			if (!oldState)
			{
				enableAction.Invoke(true);
			}
		}

		private void DisableWithCapture(
			[NotNull]
			object capturedObject, 
			[NotNull]
			object owner, 
			[NotNull]
			string reason, 
			[NotNull]
			IHolderByOwner holder, 
			[NotNull]
			Action<bool> enableAction, 
			bool ignoreCount = false,
			[CallerMemberName]
			string callerName = null)
		{
			if (owner == null) throw new ArgumentNullException("owner");
			if (string.IsNullOrEmpty(reason))
				throw new ArgumentNullOrEmptyException("reason", reason);

			Trace(callerName + " - DisableWithCapture: " + reason);

			// A release from an owner that never captured the object is ignored, so unmatched show
			// calls cannot undo another owner's hide.
			if (holder.IsCaptured(capturedObject, owner))
			{

				holder.Release(capturedObject, owner, ignoreCount);

				// The action runs only once no owner holds the object; with A and B captured, A's
				// release changes nothing and B's release restores the views.
				if (!holder.IsCaptured(capturedObject))
				{
					enableAction.Invoke(false);
				}
			}
		}

		// Transitions

		public ITask<object> CreateTranslate()
		{
			// Throws before Setup, when no factory has been stored yet.
			if (_taskFactory == null) throw new InvalidOperationException("Controller hasn't been setup yet!");
			return _taskFactory.CreateTranslate();
		}

		public ITask<object> CreateShowLocationTime(ILocationInfo locationInfo)
		{
			if (locationInfo == null) throw new ArgumentNullException("locationInfo");
			// This creator has no setup check, so before Setup it fails on the null factory
			// instead.
			return _taskFactory.CreateShowLocationTime(locationInfo);
		}

		public ITask<object> CreateShowChapterTitle(IChapter chapter)
		{
			if (_taskFactory == null) throw new InvalidOperationException("Controller hasn't been setup yet!");
			if (chapter == null) throw new ArgumentNullException("chapter");
			return _taskFactory.CreateShowChapterTitle(chapter);
		}

		// Launch screen

		public ITask<object> CreateShowGameTask(IGameBackgroundAsset asset, IGameParams gameParams)
		{
			if (asset == null) throw new ArgumentNullException("asset");
			if (gameParams == null) throw new ArgumentNullException("gameParams");

			CheckIsSetupCompleted();

			return _taskFactory.CreateShowGameTask(asset, gameParams);
		}

		public ITask<object> CreateShowLocationTask()
		{
			CheckIsSetupCompleted();
			return _taskFactory.CreateShowLocationTask();
		}

		public IShowLaunchScreenTask CreateShowInvestigationLaunchScreen(IComics comics)
		{
			CheckIsSetupCompleted();

			return _taskFactory.CreateShowInvestigationLaunchScreen(comics);
		}

		public IShowLaunchScreenTask CreateShowLocationLaunchScreen(IComics comics)
		{
			CheckIsSetupCompleted();

			return _taskFactory.CreateShowLocationLaunchScreen(comics);
		}

		public ITask<object> CreateShowMainLaunchScreen()
		{
			CheckIsSetupCompleted();

			return _taskFactory.CreateShowMainLaunchScreen();
		}

		public ITask<object> CreateShowNewMissionHint(IMission mission, IChapter chapter)
		{
			if (_taskFactory == null) throw new InvalidOperationException("Controller hasn't been setup yet!");
			if (mission == null) throw new ArgumentNullException("mission");
			if (chapter == null) throw new ArgumentNullException("chapter");

			// The hint is created from its prefab on the first call and reused for every later
			// mission hint.
			if (_missionHint == null)
				_missionHint = _hintController.CreateHint<IUINewMissionHint>(Asset.UIPrefab("Prefabs/UI/Hint/Mission/NewMissionHint"));

			return _taskFactory.CreateShowNewMissionHint(mission, chapter, _missionHint);
		}

		public ITask<object> CreateShowStarsPopupWindow()
		{
			// Built from the window controller's prefab on the first call, then reused;
			// DoManagedDispose disposes it.
			if (_starsPopupWindow == null)
				_starsPopupWindow = CreateWindowFromPrefab<IUIStarsPopupWindow>(
							_windowController,
							_windowController.prefabProvider.starsPopup);

			return _taskFactory.CreateShowStarsPopupWindow(_starsPopupWindow);
		}

		public ITaskSequence<object> CreateShowMissionSequence()
		{
			if (_taskFactory == null) throw new InvalidOperationException("Controller hasn't been setup yet!");
			return _taskFactory.CreateShowMissionSequence();
		}

		public void ShowFillCover()
		{
			CheckIsSetupCompleted();

			_uiView.fillCover.isEnabled = true;
		}

		public void HideFillCover()
		{
			CheckIsSetupCompleted();

			var fillCover = _uiView.fillCover;

			// Clearing the holes as well means the next ShowFillCover starts without the holes
			// from earlier calls.
			fillCover.isEnabled = false;
			fillCover.Clear();
		}

		public void AddFillCoverHole(Rect rect, float cornerRadius = -1f)
		{
			CheckIsSetupCompleted();

			// The cornerRadius default of -1 is forwarded unchanged; fillCover.AddHole decides
			// what it means.
			_uiView.fillCover.AddHole(rect, cornerRadius);
		}

		public void AddFillCoverHole(Rect rect, bool isBlockRaycasts, float cornerRadius = -1f)
		{
			CheckIsSetupCompleted();

			_uiView.fillCover.AddHole(rect, isBlockRaycasts, cornerRadius);
		}

		public void ClearFillCoverHoles()
		{
			CheckIsSetupCompleted();

			_uiView.fillCover.Clear();
		}

		protected override void DoManagedDispose()
		{
			// Clears subscribers first, so no ScreenChanged can reach listeners during teardown.
			ScreenChanged = null;

			if (_uiView != null)
			{
				// Callbacks are removed while _uiView is still set, which is why this block comes
				// before the view is cleared.
				_uiView.locationScreen.uiView.notebookButton.RemoveTriggerCallback(OnNotebookButtonTriggered);
				_uiView.locationScreen.uiView.livesPanel.valueDisplay?.addTrigger.RemoveTriggerCallback(OnAddLivesPanelTriggered);
				_uiView.locationScreen.uiView.cashPanel.valueDisplay?.addTrigger.RemoveTriggerCallback(OnAddCashPanelTriggered);
				_uiView.locationScreen.uiView.settingsButton.RemoveTriggerCallback(OnLocationSettingsButtonTriggered);
				_uiView = null;
			}

			_isApplicationStarted = false;

			// Disposing and nulling the preloader holder makes isPreloaderActive report false from
			// here on.
			_preloadersHolder?.Dispose();
			_preloadersHolder = null;

			_hideLocationScreenTopUIHolder?.Dispose();
			_hideLocationScreenTopUIHolder = null;

			_hideLocationScreenBottomUIHolder?.Dispose();
			_hideLocationScreenBottomUIHolder = null;

			_disableLocationScreenTopUIHolder?.Dispose();
			_disableLocationScreenTopUIHolder = null;

			_hideLocationShadowsCoverHolder?.Dispose();
			_hideLocationShadowsCoverHolder = null;

			_notebookController = null;
			_playerController = null;
			_livesController = null;
			_windowController = null;

			// The task factory is disposed, while the other controllers and the common factory are
			// only dropped.
			_taskFactory?.Dispose();
			_taskFactory = null;
			_commonTaskFactory = null;
			_inputController = null;
			_audioController = null;
			_hintController = null;

			_coverStates = null;

			_bankController = null;
			_settingsController = null;
			_settingsWindowTask = null;
			_starsPopupWindowTask = null;

			_gameController = null;

			_starsPopupWindow?.Dispose();
			_starsPopupWindow = null;

			_coroutineRunner = null;

			_applicationManager = null;
			_animationController = null;
		}

		public void AddCoverState(IUIWindow window, CoverMode coverMode)
		{
			SetupCoverTask(true, window, coverMode);
		}

		public void RemoveCoverState(IUIWindow key)
		{
			SetupCoverTask(false, key);
		}

		private void SetupCoverTask(
			bool isAdded, 
			IUIWindow window, 
			CoverMode coverMode = CoverMode.None)
		{
			// None is rejected only for additions; removal relies on the None default because the
			// mode is unused there.
			if (isAdded && coverMode == CoverMode.None)
				throw new InvalidEnumArgumentException("coverMode", (int)(coverMode), typeof(CoverMode));

			var coverView = _uiView.locationScreen.uiView.cover;

			var taskSequence = _commonTaskFactory.CreateSequence<object>();

			if (isAdded)
			{
				// When a cover is already shown, the sequence first hides it and re-enables input,
				// so the new mode replaces it instead of stacking.
				if (_coverStates.Count > 0)
				{
					taskSequence.Add(_taskFactory.CreateHideCoverTask(coverView));

					_inputController.EnableInteraction(this);
				}

				// A window that already has an entry makes Add throw ArgumentException here,
				// before the sequence is executed or stored.
				_coverStates.Add(window, coverMode);

				taskSequence.Add(_taskFactory.CreateShowCoverTask(coverView, coverMode));

				_inputController.DisableInteraction(this);
			}
			else
			{
				// Removal always hides the cover and re-enables input, even when the window had no
				// entry.
				taskSequence.Add(_taskFactory.CreateHideCoverTask(coverView));

				_inputController.EnableInteraction(this);

				_coverStates.Remove(window);

				if (_coverStates.Count > 0)
				{
					// If covers remain, the mode of the entry returned by Last() is shown again;
					// with A(Dark) and B(Light), removing B shows Dark after the hide.
					var lastCoverMode = _coverStates.Last().Value;

					taskSequence.Add(_taskFactory.CreateShowCoverTask(coverView, lastCoverMode));

					_inputController.DisableInteraction(this);
				}
			}

			// Interrupting the running sequence lets only the newest cover change play, so two
			// quick changes don't animate over each other.
			if (_coverTask != null && _coverTask.isExecuting)
			{
				_coverTask.Interrupt();
			}

			_coverTask = taskSequence;
			_coverTask.Execute();
		}

		private void OnNotebookButtonTriggered(ITrigger trigger)
		{
			_notebookController.ShowWindow();
		}

		private void OnLocationSettingsButtonTriggered(ITrigger trigger)
		{
			// Same pattern as the cover task: a settings window task that is still running is
			// interrupted before a new one starts.
			if (_settingsWindowTask != null && _settingsWindowTask.isExecuting)
			{
				_settingsWindowTask.Interrupt();
			}

			_settingsWindowTask = _settingsController.CreateShowSettingsWindowTask();
			_settingsWindowTask.Execute();
		}

		private void OnPlayButtonTriggered(ITrigger trigger)
		{
			_gameController.ClaimPlay();
		}

		private void OnAddLivesPanelTriggered(ITrigger trigger)
		{
			// Only InvalidOperationException from creating or showing the window is caught and
			// logged; any other exception propagates to the trigger.
			try
			{
				var task = _livesController.CreateShowWindow();
				_windowController.ShowWindow(task);
			}
			catch (InvalidOperationException ex)
			{
				ULog.Error("Lives window creation failed: " + ex.Message);
			}
		}

		private void OnAddCashPanelTriggered(ITrigger trigger)
		{
			try
			{
				// Same handling as the lives panel, with the bank window.
				var task = _bankController.CreateShowBankWindow();
				_windowController.ShowWindow(task);
			}
			catch (InvalidOperationException ex)
			{
				ULog.Error("Bank window creation/showing failed: " + ex.Message);
			}
		}

		private void OnStarsPanelTriggered(ITrigger trigger)
		{
			// Each press creates and runs a new task on the shared popup window; the earlier task
			// is only overwritten, not interrupted.
			_starsPopupWindowTask = CreateShowStarsPopupWindow();
			_starsPopupWindowTask.Execute();
		}

		private void SetLocationScreenTopElementsHide(bool value)
		{
			// The holder actions pass the hidden state, so it is inverted: true from
			// EnableWithCapture deactivates the panels, and false from DisableWithCapture
			// reactivates them.
			var enable = !value;

			var livesPanelView = _uiView.locationScreen.uiView;

			livesPanelView.cashPanel.SetActive(enable);
			livesPanelView.livesPanel.SetActive(enable);
			livesPanelView.starsPanel.SetActive(enable);

			// The settings button is hidden together with the three value panels.
			livesPanelView.settingsButton.SetActive(enable);
		}

		private void SetLocationScreenBottomElementsHide(bool value)
		{
			var enable = !value;

			var locationScreenView = _uiView.locationScreen.uiView;

			locationScreenView.playButton.SetActive(enable);
			// Only the play and notebook buttons count as bottom elements.
			locationScreenView.notebookButton.SetActive(enable);
		}

		private void SetLocationScreenTopElementsDisabled(bool value)
		{
			var enable = !value;

			var locationScreenView = _uiView.locationScreen.uiView;

			locationScreenView.cashPanel.interactable = enable;
			locationScreenView.livesPanel.interactable = enable;
			locationScreenView.starsPanel.interactable = enable;

			// The settings button is locked through blockRaycasts, while the three panels use
			// their interactable flag.
			locationScreenView.settingsButton.blockRaycasts = enable;
		}

		private void SetLocationShadowsCoverHide(bool value)
		{
			var enable = !value;

			// A single view, the shadows object, makes up the shadows cover.
			_uiView.locationScreen.uiView.shadows.SetActive(enable);
		}

		private void RaisePreloaderStateChanged()
		{
			// Raised only from ShowPreloader and HidePreloader, with this controller as sender and
			// no extra data.
			PreloaderStateChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
