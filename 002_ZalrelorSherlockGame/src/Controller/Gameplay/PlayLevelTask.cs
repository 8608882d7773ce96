/*
 * Starts a level through the game controller and treats the level as played once the UI reports
 * the Location screen, not when the level starts. Setup stores the parameters. DoExecute fails if
 * a gameplay is already running, and otherwise calls Play with a completion callback. If the start
 * succeeds, the task subscribes to ScreenChanged and succeeds on the first change to Location.
 * Disposal unsubscribes from the UI controller.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay {
  public class PlayLevelTask : GameTaskBase {
    private IGameController _gameController;
    private IUIController _uiController;
    private PlayLevelParams _playLevelParams;
    
    public PlayLevelTask(
        [NotNull] IGameController gameController,
        [NotNull] IUIController uiController) {
      if (gameController == null) {
        throw new ArgumentNullException(nameof(gameController));
      }
      if (uiController == null) {
        throw new ArgumentNullException(nameof(uiController));
      }
      
      _gameController = gameController;
      _uiController = uiController;
    }

    public void Setup(PlayLevelParams playLevelParams) {
      _playLevelParams = playLevelParams;
      SetupComplete();
    }

    protected override void DoExecute() {
      if (!CheckIsSetupCompletedOrFail()) {
        return;
      }

      // Only one gameplay may run at a time. A second play request fails instead of starting
      // another level.
      if (_gameController.isPlaying) {
        FailWith(
            GameErrorCode.ALREADY_PLAYING,
            "Gameplay already exists.",
            Lang.gameErrorAlreadyPlayingMsg);
        return;
      }
      
      _gameController.Play(
          _playLevelParams,
          OnStartLevelComplete);
    }

    protected override void DoInterrupt() {
    }

    protected override void DoManagedDispose() {
      _gameController = null;
      _playLevelParams = default;
      
      // Removing a handler that was never added does nothing on a C# event, so this is fine even
      // if the start failed.
      if (_uiController != null) {
        _uiController.ScreenChanged -= OnScreenChanged;
        _uiController = null;
      }
    }

    private void OnStartLevelComplete(
        ITaskResult<ITask<IGameplay>, IGameplay> res) {
      // Results that arrive after the task has left its working phase, for example after an
      // interrupt, are ignored.
      if (!isWorkingPhase) {
        return;
      }

      if (res.error == null) {
        // The subscription starts only after a successful start, so screen changes before that
        // point cannot complete the task.
        _uiController.ScreenChanged += OnScreenChanged;
      } else {
        FailWith(
            GameErrorCode.START_LEVEL_FAILED,
            "Start level failed.",
            Lang.gameErrorStartLevelFailedMsg,
            res.error);
      }
    }

    private void OnScreenChanged(object sender, Screen screen) {
      if (!isWorkingPhase) {
        return;
      }

      // Other screens are ignored, and the task keeps waiting until the Location screen appears.
      if (screen == Screen.Location) {
        Succeed();
      }
    }
  }
}
