/*
 * Builds the tasks that show a dialog line, start a dialog and end a dialog, handing each task the
 * collaborators captured in the constructor. Only CreateByLine takes per-call player and chapter
 * data. The start and end tasks get the UI controller, the dialog controller and the dialog.
 * Creating a task only stores references; the UI and coroutine work happens in each task's
 * DoExecute.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Dialog;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Resources;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Dialog
{
    public class DialogUnitTaskFactory : Factory, IDialogUnitTaskFactory
    {
        private ICharacterController _characterController;

        private IPathResolver _pathResolver;

        private IResourceController _resourceController;

        private IUIController _uiController;

        /// <summary>
        /// Passed to the start and end tasks, which set and clear the current dialog through it.
        /// </summary>
        private IDialogController _dialogController;

        private ISceneViewController _sceneViewController;

        /// <summary>
        /// Passed to each ShowDialogLineTask, which runs its timing coroutine on it.
        /// </summary>
        private ICoroutineRunner _coroutineRunner;

        /// <summary>
        /// Every argument is checked for null, because the [NotNull] annotations only document the
        /// requirement and do not enforce it at run time.
        /// </summary>
        public DialogUnitTaskFactory(
            [NotNull] ICharacterController characterController,
            [NotNull] ISceneViewController sceneViewController,
            [NotNull] IResourceController resourceController,
            [NotNull] IUIController uiController,
            [NotNull] IEmbeddedScriptController embeddedScriptController,
            [NotNull] IDialogController dialogController,
            [NotNull] ICoroutineRunner coroutineRunner,
            [NotNull] IPathResolver pathResolver
        )
        {
            if (characterController == null)
            {
                throw new ArgumentNullException("characterController");
            }

            if (sceneViewController == null)
            {
                throw new ArgumentNullException("sceneViewController");
            }

            if (resourceController == null)
            {
                throw new ArgumentNullException("resourceController");
            }

            if (uiController == null)
            {
                throw new ArgumentNullException("uiController");
            }

            if (embeddedScriptController == null)
            {
                throw new ArgumentNullException("embeddedScriptController");
            }

            if (dialogController == null)
            {
                throw new ArgumentNullException("dialogController");
            }

            if (coroutineRunner == null)
            {
                throw new ArgumentNullException("coroutineRunner");
            }

            if (pathResolver == null)
            {
                throw new ArgumentNullException("pathResolver");
            }

            _characterController = characterController;

            _coroutineRunner = coroutineRunner;

            _pathResolver = pathResolver;

            _uiController = uiController;

            _dialogController = dialogController;

            _sceneViewController = sceneViewController;

            _resourceController = resourceController;
        }

        #region IDialogUnitTaskFactory

        /// <summary>
        /// player and line are checked here, and the ShowDialogLineTask constructor rejects a null
        /// chapter. isPlayAnimation defaults to true, so the speaker's talk animation plays unless
        /// a caller turns it off.
        /// </summary>
        public Zalrelor.UnityCoreLib.Task.ITask<object> CreateByLine(
            IPlayer player,
            IChapter chapter,
            IDialogLine line,
            bool isPlayAnimation = true
        )
        {
            if (player == null)
            {
                throw new ArgumentNullException("player");
            }

            if (line == null)
            {
                throw new ArgumentNullException("line");
            }

            return new ShowDialogLineTask(
                _resourceController,
                _pathResolver,
                _uiController,
                _sceneViewController,
                player,
                chapter,
                line,
                _coroutineRunner,
                isPlayAnimation
            );
        }

        /// <summary>
        /// A null dialog is not checked here; StartDialogTask's constructor throws
        /// ArgumentNullException for it.
        /// </summary>
        public Zalrelor.UnityCoreLib.Task.ITask<object> CreateStartDialog(IDialog dialog)
        {
            return new StartDialogTask(_uiController, _dialogController, dialog);
        }

        public Zalrelor.UnityCoreLib.Task.ITask<object> CreateEndDialog(IDialog dialog)
        {
            return new EndDialogTask(_uiController, _dialogController, dialog);
        }

        #endregion

        #region Factory

        /// <summary>
        /// Only drops references; none of the collaborators is disposed here.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _characterController = null;
            _coroutineRunner = null;
            _pathResolver = null;
            _resourceController = null;
            _dialogController = null;
            _uiController = null;
            _sceneViewController = null;
        }

        #endregion
    }
}
