/*
 * Puts a cover over the location screen in a given mode and plays its show animation as a child
 * task. In Hide mode the cover is not shown and no UI elements are touched. In Show mode both the
 * top and bottom location elements are hidden, and in any other mode only the bottom ones are. An
 * interrupt hides the cover and restores the same elements with the cover as requester, the same
 * requester HideCoverTask uses.
 */
using System;

using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
  public class ShowCoverTask : TaskBase {
    IUIController _uiController;
    IUIAnimationFactory _uiAnimationFactory;

    IUICover _cover;

    CoverMode _mode;

    public ShowCoverTask(
      [NotNull] IUIController uiController,
      [NotNull] IUIAnimationFactory uiAnimationFactory,
      [NotNull] IUICover cover,
      CoverMode mode) {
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
      _mode = mode;
    }

    protected override string errorDomain => UIErrorCode.domain;

    protected override LogSection defaultLogSection => LogSection.UI;

    protected override void DoExecute() {
      // The mode is set on the cover before Show and before the animation is created, so both see
      // the new mode.
      _cover.mode = _mode;

      if (_mode != CoverMode.Hide) {
        _cover.Show();
      }

      HideUIElements();

      ExecuteChildTaskAndComplete(_uiAnimationFactory.CreateShowCoverAnimation(_cover));
    }

    protected override void DoInterrupt() {
      _cover.Hide();

      // Mirrors HideUIElements, so an interrupted task leaves no elements hidden on behalf of this
      // cover.
      if (_mode != CoverMode.Hide) {
        var reason = GetReason(null, "DoInterrupt");
        if (_mode == CoverMode.Show) {
          _uiController.ShowLocationScreenTopElements(_cover, reason, false);
        }

        _uiController.ShowLocationScreenBottomElements(_cover, reason, false);
      }
    }

    protected override void DoManagedDispose() {
      _uiController = null;
      _cover = null;
      _uiAnimationFactory = null;
      _mode = CoverMode.Hide;
    }

    void HideUIElements() {
      // The phase check stops the hiding if the task is no longer in its working phase at this
      // point.
      if (!isWorkingPhase || _mode == CoverMode.Hide) {
        return;
      }

      var reason = GetReason(null, "HideUIElements");
      if (_mode == CoverMode.Show) {
        _uiController.HideLocationScreenTopElements(_cover, reason);
      }

      _uiController.HideLocationScreenBottomElements(_cover, reason);
    }
  }
}
