/*
 * Ends a dialog in three steps within a single DoExecute call. It shows the location screen's top
 * and bottom elements again for that dialog, clears the dialog controller's current dialog and
 * then succeeds. These steps undo what StartDialogTask does, in the same order: UI update first,
 * then state update.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Dialog;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Dialog
{
    public class EndDialogTask : TaskBase
    {
        #region Fields

        private IDialog _dialog;

        private IUIController _uiController;

        private IDialogController _dialogController;

        #endregion

        public EndDialogTask(
            [NotNull] IUIController uiController,
            [NotNull] IDialogController dialogController,
            [NotNull] IDialog dialog
        )
        {
            if (uiController == null)
            {
                throw new ArgumentNullException("uiController");
            }

            if (dialogController == null)
            {
                throw new ArgumentNullException("dialogController");
            }

            if (dialog == null)
            {
                throw new ArgumentNullException("dialog");
            }

            _uiController = uiController;
            _dialogController = dialogController;
            _dialog = dialog;
        }

        #region Properties

        protected override string errorDomain
        {
            get
            {
                return DialogErrorCode.domain;
            }
        }

        protected override LogSection defaultLogSection => LogSection.Dialog;

        #endregion

        #region TaskBase

        protected override void DoExecute()
        {
            var dialog = _dialog;
            // Both show calls share one reason value, which GetReason builds with a null first
            // argument.
            var reason = GetReason(null, "DoExecute");
            _uiController.ShowLocationScreenTopElements(dialog, reason, false);
            _uiController.ShowLocationScreenBottomElements(dialog, reason, false);

            // Called with no argument, which sets the current dialog to null so
            // DialogController.isDialogShowing turns false.
            _dialogController.SetCurrentDialog();

            Succeed();
        }

        /// <summary>
        /// Left empty because DoExecute succeeds before returning and starts nothing that could
        /// still be running.
        /// </summary>
        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _dialog = null;
            _uiController = null;
            _dialogController = null;
        }

        #endregion
    }
}
