/*
 * Shows the window telling the player they lack stars. Its play trigger claims play through the
 * game controller and closes the window. The trigger callback is added in DoSetupWindow and
 * removed in OnComplete, before the base completion runs.
 */
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Window.Stars;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Investigation {
  public class ShowNotEnoughStarsWindowTask :
    ShowWindowTask<IUINotEnoughStarsWindow> {
    private IGameController _gameController;

    public ShowNotEnoughStarsWindowTask([NotNull] IGameController gameController,
                                        [NotNull] IWindowController windowController,
                                        [NotNull] IAudioController audioController,
                                        [NotNull] IUIAnimationFactory uiAnimationFactory) : base(
      windowController, audioController, uiAnimationFactory) {
      if (gameController == null) {
        throw new ArgumentNullException("gameController");
      }

      _gameController = gameController;
    }

    protected override string errorDomain {
      get { return InvestigationErrorCode.domain; }
    }

    protected override LogSection defaultLogSection {
      get { return LogSection.Investigation; }
    }

    /// <summary>
    /// Needs no data beyond the window, and no null check is made here.
    /// </summary>
    public void Setup([NotNull] IUINotEnoughStarsWindow window) {
      SetupComplete(window);
    }

    protected override void DoSetupWindow() {
      // playTrigger is used without a null check here and in OnComplete, so the window must supply
      // one.
      _window.playTrigger.AddTriggerCallback(OnEnableTriggered);
    }

    protected override ITask<object> CreatePrepareTask() {
      // This window has nothing to load, so no preparation task is created.
      return null;
    }

    protected override void DoManagedDispose() {
      _gameController = null;
    }

    protected override void OnComplete() {
      // Removed before base.OnComplete, so the callback is gone by the time the base completion
      // logic runs.
      _window.playTrigger.RemoveTriggerCallback(OnEnableTriggered);
      base.OnComplete();
    }

    private void OnEnableTriggered(ITrigger trigger) {
      // ClaimPlay is called before Close, so the game controller receives the claim while the
      // window is still open.
      _gameController.ClaimPlay();
      Close();
    }
  }
}
