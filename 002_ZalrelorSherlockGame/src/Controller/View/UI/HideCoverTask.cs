/*
 * Plays the cover's hide animation as a child task. Once the task completes, it hides the cover
 * and shows the location screen's top and bottom elements again. The cover is passed as the
 * requester, the same requester ShowCoverTask uses when it hides those elements, so the calls
 * match.
 */
using System;

using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
  public class HideCoverTask : TaskBase {
    IUIController _uiController;
    IUIAnimationFactory _uiAnimationFactory;
    IUICover _cover;

    public HideCoverTask(
      [NotNull] IUIController uiController,
      [NotNull] IUIAnimationFactory uiAnimationFactory,
      [NotNull] IUICover cover) {
      if (uiController == null) {
        throw new ArgumentNullException(nameof(uiController));
      }

      if (uiAnimationFactory == null) {
        throw new ArgumentNullException(nameof(uiAnimationFactory));
      }

      if (cover == null) {
        throw new ArgumentNullException(nameof(cover));
      }

      _uiController = uiController;
      _uiAnimationFactory = uiAnimationFactory;
      _cover = cover;
    }

    protected override string errorDomain => ViewErrorCode.domain;
    protected override LogSection defaultLogSection => LogSection.View;

    protected override void DoExecute() {
      // ExecuteChildTaskAndComplete ties this task's completion to the animation task, and
      // OnComplete then does the visual cleanup.
      ExecuteChildTaskAndComplete(_uiAnimationFactory.CreateHideCoverAnimation(_cover));
    }

    protected override void DoInterrupt() { }

    protected override void OnComplete() {
      HideCover();
    }

    void HideCover() {
      _cover.Hide();
      ShowElements();
    }

    void ShowElements() {
      // Both calls below share this reason string and use the cover as the requester.
      var reason = GetReason(null, "ShowElements");
      _uiController.ShowLocationScreenTopElements(_cover, reason, false);
      _uiController.ShowLocationScreenBottomElements(_cover, reason, false);
    }

    protected override void DoManagedDispose() {
      _uiController = null;
      _uiAnimationFactory = null;
      _cover = null;
    }
  }
}
