/*
 * Keeps track of the dialog currently on screen and hands out dialog tasks built by an injected
 * IDialogUnitTaskFactory. Setup must run with four non-null collaborators before
 * CreateShowDialogLine is used, because that method reads the chapter and player controllers.
 * CreateShowDialogLine adds the current player and chapter to the factory call, while the start
 * and end methods pass the dialog straight through. The current dialog changes only through
 * SetCurrentDialog, which StartDialogTask and EndDialogTask call, and isDialogShowing reads it. On
 * dispose the controller disposes the factory and only drops its other references.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Model.Dialog;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Zalrelor.Sherlock.Game.Controller.Dialog
{
    public class DialogController : Controller, IDialogController
    {
        /// <summary>
        /// Disposed and nulled in DoManagedDispose, unlike the other controller references, which
        /// are only nulled.
        /// </summary>
        [Sherlock.Support.Attribute.DisposeMode(Sherlock.Support.Attribute.DisposeModeType.Required)]
        private IDialogUnitTaskFactory _dialogUnitTaskFactory;
        
        private IInputController _inputController;
        
        private IChapterContoller _chapterController;
        
        private IPlayerController _playerController;
        
        /// <summary>
        /// Null means no dialog is showing; only SetCurrentDialog writes this field, and
        /// isDialogShowing reads it.
        /// </summary>
        private IDialog _currentDialog = null;

        //
        // Properties
        //

        public IDialogUnitTaskFactory taskFactory
        {
            get
            {
                return _dialogUnitTaskFactory;
            }
        }

        public bool isDialogShowing { get { return _currentDialog != null; } }

        //
        // Controller
        //
        
        protected override LogSection defaultLogSection => LogSection.Dialog;

        //
        // IDialogController
        //
        
        public void Setup(
            IInputController inputController,
            IDialogUnitTaskFactory dialogUnitTaskFactory,
            IChapterContoller chapterController,
            IPlayerController playerController
            )
        {
            // All arguments are checked before any field is assigned, so a Setup that throws
            // leaves the previous references in place and never reaches SetupComplete.
            if (inputController == null)
            {
                throw new ArgumentNullException("inputController");
            }
            
            if (dialogUnitTaskFactory == null)
            {
                throw new ArgumentNullException("dialogUnitTaskFactory");
            }
            
            if (chapterController == null)
            {
                throw new ArgumentNullException("chapterController");
            }
            
            if (playerController == null)
            {
                throw new ArgumentNullException("playerController");
            }
            
            _inputController = inputController;
            _dialogUnitTaskFactory = dialogUnitTaskFactory;
            _chapterController = chapterController;
            _playerController = playerController;

            SetupComplete();
        }

        public Zalrelor.UnityCoreLib.Task.ITask<object> CreateShowDialogLine(
            Sherlock.Game.Model.Dialog.IDialogLine line,
            bool isPlayAnimation = true
            )
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }
            
            // The chapter is checked here but the player is not; a null current player is rejected
            // by DialogUnitTaskFactory.CreateByLine with ArgumentNullException.
            var chapter = _chapterController.currentChapter;
            if (chapter == null)
            {
                throw new InvalidOperationException("Current chapter is null");
            }
            
            return _dialogUnitTaskFactory.CreateByLine(
                _playerController.current,
                chapter,
                line,
                isPlayAnimation
                );
        }

        /// <summary>
        /// No null check here; a null dialog reaches the StartDialogTask constructor, which throws
        /// ArgumentNullException.
        /// </summary>
        public Zalrelor.UnityCoreLib.Task.ITask<object> CreateStartDialog(IDialog dialog)
        {
            return _dialogUnitTaskFactory.CreateStartDialog(dialog);
        }

        public Zalrelor.UnityCoreLib.Task.ITask<object> CreateEndDialog(IDialog dialog)
        {
            return _dialogUnitTaskFactory.CreateEndDialog(dialog);
        }

        /// <summary>
        /// Called with no argument to clear the current dialog, as EndDialogTask does.
        /// </summary>
        public void SetCurrentDialog(IDialog dialog = null)
        {
            _currentDialog = dialog;
        }

        //
        // Controller
        //

        protected override void DoManagedDispose()
        {
            // The null check and the reset make a second dispose skip the factory.
            if (_dialogUnitTaskFactory != null)
            {
                _dialogUnitTaskFactory.Dispose();
                _dialogUnitTaskFactory = null;
            }
            
            _inputController = null;
            _chapterController = null;
            _playerController = null;
        }
    }
}
