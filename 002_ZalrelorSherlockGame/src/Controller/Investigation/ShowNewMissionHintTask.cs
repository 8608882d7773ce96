/*
 * Shows a short hint announcing a new mission. The hint hides itself after SHOW_TIME_SECONDS or
 * when the player clicks it. CreatePrepareTask picks the mission's icon asset, stores the resource
 * reference on the mission and returns the task that loads it. DoSetupHint fills the hint,
 * registers the click trigger and starts a coroutine that waits and then hides. The timer path,
 * the click path and DoInterrupt share the coroutine handle in _routine, and each clears it once
 * the coroutine is stopped or finished, so it is never interrupted twice.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Dialog;
using Zalrelor.Sherlock.Game.Controller.Hint;
using Zalrelor.Sherlock.Game.Controller.Notebook;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.Tutorial;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.UI.Hint.Mission;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Window.Mission;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;
using System.Collections;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Investigation {
  public class ShowNewMissionHintTask :
    ShowHintTask<IUINewMissionHint> {
    /// <summary>
    /// Delay before ShowProceed hides the hint on its own: 2 seconds, unless a click hides it
    /// sooner.
    /// </summary>
    private const float SHOW_TIME_SECONDS = 2f;
    [NotNull]
    private readonly ITutorialController _tutorialController;
    private IAsyncManager _asyncManager;
    private ICoroutineRunner _coroutineRunner;
    private IResourceController _resourceController;
    private IDialogController _dialogController;
    private INotebookController _notebookController;
    private IUIAnimationFactory _animationFactory;
    private IChapter _chapter;
    private IMission _mission;
    /// <summary>
    /// Handle of the running ShowProceed coroutine, or null when none is running.
    /// </summary>
    private ICoroutine _routine;

    public ShowNewMissionHintTask(
        [NotNull] IHintController hintController,
        [NotNull] IAudioController audioController,
        [NotNull] IResourceController resourceController,
        [NotNull] IDialogController dialogController,
        [NotNull] INotebookController notebookController,
        [NotNull] ITutorialController tutorialController,
        [NotNull] IUIAnimationFactory animationFactory,
        [NotNull] IAsyncManager asyncManager,
        [NotNull] ICoroutineRunner coroutineRunner) : base(
      hintController, audioController) {
      _resourceController = resourceController
        ?? throw new ArgumentNullException("resourceController");
      _dialogController = dialogController
        ?? throw new ArgumentNullException("dialogController");
      _notebookController = notebookController
        ?? throw new ArgumentNullException("notebookController");
      _tutorialController = tutorialController
        ?? throw new ArgumentNullException("tutorialController");
      _animationFactory = animationFactory
        ?? throw new ArgumentNullException("animationFactory");

      _asyncManager = asyncManager
        ?? throw new ArgumentNullException("asyncManager");
      _coroutineRunner = coroutineRunner
        ?? throw new ArgumentNullException("coroutineRunner");
    }

    protected override string errorDomain {
      get { return InvestigationErrorCode.domain; }
    }
    protected override LogSection defaultLogSection {
      get { return LogSection.Investigation; }
    }

    public void Setup([NotNull] IUINewMissionHint hint,
                      [NotNull] IMission mission,
                      [NotNull] IChapter chapter) {
      _mission = mission ?? throw new ArgumentNullException("mission");
      _chapter = chapter ?? throw new ArgumentNullException("chapter");

      SetupComplete(hint);
    }

    protected override void DoInterrupt() {
      // Stops the auto-hide timer so it cannot call Hide after the task has been interrupted.
      if (_routine != null) {
        _coroutineRunner.InterruptCoroutine(_routine);
        _routine = null;
      }
    }

    protected override ITask<object> CreatePrepareTask() {
      // Спрайт нового задания.
      IAsset icon;
      // All missions whose actions lead to the next chapter share one icon. Any other mission's
      // icon is chosen by mission number, season and chapter number.
      if (_mission.GetActionsType() == MissionActionType.NextChapter) {
        icon = Asset.NextChapterMissionIcon();
      }
      else {
        icon = Asset.MissionIcon(_mission.num, _chapter.season, _chapter.num);
      }
      // The resource reference is placed on the mission before the load task runs, so the hint can
      // read it from the mission.
      _mission.iconRes = _resourceController.GetResource<ISprite>(icon);

      return _resourceController.CreateLoadResource<ISprite>(icon);
    }

    protected override void DoSetupHint() {
      _hint.Setup(_mission);

      var trigger = _hint.clickTrigger;
      // Without a click trigger the hint can only close through the timer, so a missing trigger is
      // only logged.
      if (trigger != null) {
        AddTrigger(trigger, OnWindowClicked);
      }
      else {
        LogUtil.Warn("New mission window trigger not set.", "ShowNewMissionHintTask", "DoSetupHint");
      }

      // Started after the trigger is registered. Whichever comes first, the timer or the click,
      // hides the hint.
      _routine = _coroutineRunner.InvokeCoroutine(ShowProceed());
    }

    protected override ITask<object> CreateOpenAnimation() {
      return _animationFactory.CreateShowNewMissionHintAnimation(_hint);
    }

    protected override ITask<object> CreateCloseAnimation() {
      return _animationFactory.CreateHideNewMissionHintAnimation(_hint);
    }

    protected override void DoManagedDispose() {
      _resourceController = null;
      _dialogController = null;
      _notebookController = null;
      _asyncManager = null;
      _coroutineRunner = null;
      _routine = null;

      _mission = null;
      _chapter = null;
      _animationFactory = null;

      _hint = null;
    }

    private IEnumerator ShowProceed() {
      yield return _asyncManager.WaitForSeconds(SHOW_TIME_SECONDS);

      // Cleared before Hide so a later interrupt or click finds no coroutine to stop.
      _routine = null;
      Hide();
    }

    private void OnWindowClicked(ITrigger trigger) {
      // While a tutorial window is open the click is ignored and the trigger stays registered, so
      // a later click can still close the hint.
      if (_tutorialController.IsTutorialWindowOpened()) {
        return;
      }

      // Removing the trigger first means a second click cannot open the notebook or hide the hint
      // again.
      this.RemoveTrigger(trigger, OnWindowClicked);

      if (_routine != null) {
        _coroutineRunner.InterruptCoroutine(_routine);
        _routine = null;
      }

      // The notebook opens only when no dialog is showing and it is not already open. The hint is
      // hidden either way.
      if (!_dialogController.isDialogShowing && !_notebookController.IsWindowOpened()) {
        _notebookController.ShowWindow();
      }

      Hide();
    }
  }
}
