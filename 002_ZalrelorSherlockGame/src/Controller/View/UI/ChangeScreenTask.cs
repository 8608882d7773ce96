/*
 * Switches the display between the location screen and the game screen while a preloader is shown.
 * Before execution, a subclass must call Setup with the scene view, the location camera and the
 * direction. Execution stops the soundtrack unless the game screen is only being re-entered, shows
 * the preloader, and starts two things: a countdown created with a value of 1, and the optional
 * task from CreatePrepareTask. Whichever of those two finishes last calls ChangeScreen.
 * ChangeScreen toggles the views, the location UI elements, the game UI panels and the cameras,
 * records the new current screen and succeeds. On completion the soundtrack is restarted and the
 * preloader is hidden.
 */
using System;

using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Model.Timer;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.AccumulativeBonus;
using Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel;
using Zalrelor.Sherlock.Game.View.UI.Preloader;
using Zalrelor.Sherlock.Game.View.UI.Screen;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
  public abstract class ChangeScreenTask : TaskBase {
    protected IUIController _uiController;

    /// <summary>
    /// True when switching to the game screen and false when switching to the location screen; it
    /// is set only through Setup.
    /// </summary>
    bool _toGameScreen;

    ITimeController _timeController;
    ISceneView _sceneView;
    IGameView _gameView;
    ICameraDisplay _gameCamera;
    ICameraDisplay _locationCamera;
    IPreloaderView _preloader;

    /// <summary>
    /// Together with _prepareTask, this forms a two-way join: each completion callback goes on only
    /// when the other one is already finished or absent.
    /// </summary>
    ITimer _delayTimer;
    ITask<object> _prepareTask;
    IAudioController _audioController;
    /// <summary>
    /// Captured in WillExecute, before ChangeScreen overwrites currentScreen. True means the game
    /// screen is entered from itself, so the soundtrack and the location UI elements are left
    /// alone.
    /// </summary>
    bool _isRestart;

    protected ChangeScreenTask(
      [NotNull] IUIController uiController,
      [NotNull] ITimeController timeController,
      [NotNull] IAudioController audioController,
      [NotNull] IGameView gameView,
      [NotNull] ICameraDisplay gameCamera) {
      if (uiController == null) {
        throw new ArgumentNullException(nameof(uiController));
      }

      if (audioController == null) {
        throw new ArgumentNullException(nameof(audioController));
      }

      if (timeController == null) {
        throw new ArgumentNullException(nameof(timeController));
      }

      if (gameView == null) {
        throw new ArgumentNullException(nameof(gameView));
      }

      if (gameCamera == null) {
        throw new ArgumentNullException(nameof(gameCamera));
      }

      _uiController = uiController;
      _timeController = timeController;
      _audioController = audioController;
      _gameView = gameView;
      _gameCamera = gameCamera;
      // The preloader is resolved once here. A missing UI view or preloader rejects construction
      // with an ArgumentException that names uiController.
      _preloader = uiController.uiView?.gamePreloader;

      if (_preloader == null) {
        throw new ArgumentException("Game preloader is not set", nameof(uiController));
      }
    }

    protected IUserInterfaceView uiView => _uiController?.uiView;
    protected IAudioController audioController => _audioController;

    protected override string errorDomain => UIErrorCode.domain;

    protected override LogSection defaultLogSection => LogSection.UI;

    /// <summary>
    /// The subclass must call this before execution, because SetupComplete is what lets DoExecute
    /// pass CheckIsSetupCompletedOrFail.
    /// </summary>
    protected void Setup(
      [NotNull] ISceneView sceneView,
      [NotNull] ICameraDisplay locationCamera,
      bool toGameScreen) {
      if (sceneView == null) {
        throw new ArgumentNullException(nameof(sceneView));
      }

      if (locationCamera == null) {
        throw new ArgumentNullException(nameof(locationCamera));
      }

      _sceneView = sceneView;
      _locationCamera = locationCamera;
      _toGameScreen = toGameScreen;
      SetupComplete();
    }

    protected override void WillExecute() {
      base.WillExecute();
      // Example: going to the game screen while currentScreen is already Game gives true. Going to
      // the location screen always gives false.
      _isRestart = _toGameScreen && _uiController.currentScreen == Screen.Game;
    }

    protected override void DoExecute() {
      if (CheckIsSetupCompletedOrFail()) {
        ShowPreloaderAndSetTimeDelay();
      }
    }

    protected virtual ITask<object> CreatePrepareTask() {
      return null;
    }

    protected virtual void PrepareChangeScreen() { }

    protected override void DoInterrupt() {
      _delayTimer = null;
      if (_prepareTask != null && _prepareTask.isExecuting) {
        _prepareTask.Interrupt();
      }

      _prepareTask = null;
    }

    protected override void OnComplete() {
      if (!_isRestart) {
        _audioController.StartSoundtrack(!_toGameScreen);
      }

      // Uses the same requester and reason string as the ShowPreloader call, so this hide pairs
      // with the earlier show.
      _uiController.HidePreloader(_preloader, this, nameof(ChangeScreenTask) + "#" + nameof(DoExecute), false);
      base.OnComplete();
    }

    protected override void DoManagedDispose() {
      _uiController = null;
      _sceneView = null;
      _gameView = null;
      _gameCamera = null;
      _locationCamera = null;
      _preloader = null;
      _timeController = null;
      _delayTimer = null;
      _prepareTask = null;
      _audioController = null;
      _isRestart = false;
    }

    void ShowPreloaderAndSetTimeDelay() {
      // On a restart the soundtrack keeps playing, and OnComplete likewise skips restarting it.
      if (!_isRestart) {
        _audioController.StopSoundtrack();
      }

      _uiController.ShowPreloader(_preloader, this, nameof(ChangeScreenTask) + "#" + nameof(DoExecute));

      // While this timer is running, OnPrepareTaskCompleted does not call ChangeScreen, so the
      // switch never happens before the countdown ends.
      _delayTimer = _timeController.CreateCountDownTimer(1, nameof(ChangeScreen) + "Delay");
      _delayTimer.AddOnCompleteCallback(OnWaitExecute);

      var prepareTask = CreatePrepareTask();
      // Execute runs before _prepareTask is assigned. If the prepare task finishes synchronously,
      // its callback sees the timer still running and waits, and OnWaitExecute later finds
      // _prepareTask not executing.
      prepareTask?.Execute(OnPrepareTaskCompleted);

      _prepareTask = prepareTask;
    }

    void OnWaitExecute(ITimer timer) {
      // Ignores a timer that fires after the task has left its working phase, for example after an
      // interrupt or a prepare failure.
      if (!isWorkingPhase) {
        return;
      }

      // Clearing the timer first tells OnPrepareTaskCompleted that the delay is over, so a prepare
      // task that finishes later triggers the change.
      _delayTimer = null;

      if (_prepareTask == null || !_prepareTask.isExecuting) {
        ChangeScreen();
      }
    }

    void OnPrepareTaskCompleted(ITaskResult<ITask<object>, object> r) {
      if (!isWorkingPhase) {
        return;
      }

      if (r.error == null) {
        if (_delayTimer == null || !_delayTimer.isRunning) {
          ChangeScreen();
        }
      } else {
        // A prepare failure ends this task with the child's result, and the screen is not changed.
        CompleteByChild(r);
      }
    }

    void ChangeScreen() {
      // The subclass hook runs before any view is toggled.
      PrepareChangeScreen();

      _sceneView.SetActive(!_toGameScreen);
      _gameView.SetActive(_toGameScreen);

      var reason = GetReason(null, nameof(ChangeScreen));
      if (_toGameScreen) {
        // Skipped on a restart: these elements are hidden only when arriving from another screen.
        if (_uiController.currentScreen != Screen.Game) {
          _uiController.HideLocationScreenBottomElements(_uiController, reason);
          _uiController.HideLocationScreenTopElements(_uiController, reason);
          _uiController.HideLocationShadowsCover(_uiController, reason);
        }
      } else {
        _uiController.ShowLocationScreenBottomElements(_uiController, reason);
        _uiController.ShowLocationScreenTopElements(_uiController, reason);
        _uiController.ShowLocationShadowsCover(_uiController, reason);
      }

      // Updated only after the check above, because that check needs the previous screen.
      _uiController.currentScreen = _toGameScreen ? Screen.Game : Screen.Location;

      var gameUiView = _uiController.uiView?.locationScreen?.gameUiView;

      if (gameUiView != null) {
        var accumulativeBonusView = gameUiView.accumulativeBonusView;
        var gamePanelView = gameUiView.gamePanelView;
        var settingsButton = gameUiView.settingsButton;
        // The settings panel is closed on every switch, in either direction.
        var settingsPanel = (IDisplayBehaviour) gameUiView.settingsPanel;

        if (accumulativeBonusView != null) {
          accumulativeBonusView.CheckSetActive(_toGameScreen);
        }

        if (gamePanelView != null) {
          gamePanelView.SetActive(_toGameScreen);
        }

        if (settingsButton != null) {
          settingsButton.SetActive(_toGameScreen);
        }

        settingsPanel?.SetActive(false);
      }


      // Cameras switch last, after all views and UI have been set for the new screen.
      _locationCamera.SetActive(!_toGameScreen);
      _gameCamera.SetActive(_toGameScreen);
      Succeed();
    }
  }
}
