/*
 * Declares dialog flow control. Setup supplies the input controller, the dialog unit task factory,
 * and the chapter and player controllers. Tasks start a dialog, show a single line with an
 * optional animation, and end a dialog. SetCurrentDialog sets the current dialog directly.
 */
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Model.Dialog;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Dialog
{
	public interface IDialogController : IController
    {
        /// <summary>
        /// Идет ли сейчас диалог.
        /// </summary>
        bool isDialogShowing { get; }
        
        /// <summary>
        /// Фабрика реплик диалогов.
        /// </summary>
        IDialogUnitTaskFactory taskFactory { get; }

		void Setup([NotNull] IInputController inputController,
            [NotNull] IDialogUnitTaskFactory dialogUnitTaskFactory,
			[NotNull] IChapterContoller chapterController,
			[NotNull] IPlayerController playerController);

		[NotNull]
		ITask<object> CreateShowDialogLine([NotNull] IDialogLine line, bool isPlayAnimation=true);
        
        [NotNull]
        ITask<object> CreateStartDialog([NotNull] IDialog dialog);
        
        [NotNull]
        ITask<object> CreateEndDialog([NotNull] IDialog dialog);

        /// <summary>
        /// The argument is marked CanBeNull and defaults to null when left out.
        /// </summary>
        void SetCurrentDialog([CanBeNull] IDialog dialog = null);
    }
}
