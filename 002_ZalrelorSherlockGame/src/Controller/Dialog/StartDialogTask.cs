/*
 * Begins a dialog in three steps within a single DoExecute call. It hides the location screen's
 * top and bottom elements for that dialog, records the dialog as current on the dialog controller
 * and then succeeds. EndDialogTask later shows those elements again and clears the current dialog.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Dialog;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Dialog
{
    public class StartDialogTask : TaskBase
    {
        #region Fields

        private IDialog _dialog;
        
        private IUIController _uiController;

        private IDialogController _dialogController;

        #endregion

        public StartDialogTask(
            [NotNull] IUIController uiController,
            [NotNull] IDialogController dialogController,
            [NotNull] IDialog dialog
            )
        {
            // All three arguments are required; the [NotNull] annotations only document that, and
            // these checks throw at construction so DoExecute never sees a null.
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
            // Both hide calls get the same reason from GetReason, called with a null first
            // argument.
            var reason = GetReason(null, "DoExecute");
            _uiController.HideLocationScreenTopElements(dialog, reason);
            _uiController.HideLocationScreenBottomElements(dialog, reason);

            // Makes DialogController.isDialogShowing return true; EndDialogTask resets it with a
            // call that passes no dialog.
            _dialogController.SetCurrentDialog(dialog);

            Succeed();
        }

        /// <summary>
        /// Nothing to stop, since DoExecute finishes and succeeds synchronously.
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
