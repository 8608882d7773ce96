/*
 * Translates the UI's localization components on demand. It fails with UI_VIEW_NOT_FOUND when the
 * controller has no UI view. Otherwise it collects the IUILocalization elements from the view,
 * calls Translate on each one whose translateOnEnabled flag is off, and then succeeds.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Component.Localization;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace Zalrelor.Sherlock.Game.Controller.View {
  public class UITranslateTask : TaskBase<object> {
    IUIController _uiController;

    public UITranslateTask([NotNull] IUIController uiController) {
      if (uiController == null) {
        throw new ArgumentNullException(nameof(uiController));
      }

      _uiController = uiController;
    }

    protected override string errorDomain => ViewErrorCode.domain;
    protected override LogSection defaultLogSection => LogSection.Localization;

    protected override void DoExecute() {
      var uiView = _uiController.uiView;
      if (uiView == null) {
        var errMsg = "User interface view to get view to modify from not found.";
        FailWith(ViewErrorCode.UI_VIEW_NOT_FOUND,
                 errMsg,
                 Lang.viewErrorTranslateFailed);
        return;
      }

      var components = uiView.GetElements<IUILocalization>(false);

      var i = components.Length;
      // The decrement is in the condition, so for three components the body sees indices 2, 1 and
      // 0, and an empty array skips the loop entirely.
      while (i-- > 0) {
        var component = components[i];
        if (!component.translateOnEnabled) {
          component.Translate();
        }
      }

      Succeed();
    }

    protected override void DoManagedDispose() {
      _uiController = null;
    }

    [ExcludeFromCodeCoverage]
    protected override void DoInterrupt() {
    }
  }
}
