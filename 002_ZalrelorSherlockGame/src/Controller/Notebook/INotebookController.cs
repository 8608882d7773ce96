using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Notebook
{
    /// <summary>
    /// Opens and closes the case notebook window for the current chapter and investigation.
    /// </summary>
    public interface INotebookController : IController
    {
        /// <summary>
        /// The chapter and investigation controllers supply the state the notebook shows.
        /// </summary>
        void Setup(
            [NotNull] IWindowController windowController,
            [NotNull] IChapterContoller chapterContoller,
            [NotNull] IInvestigationController investigationController,
            [NotNull] ICommonFactory commonFactory,
            [NotNull] INotebookTaskFactory taskFactory);

        /// <summary>
        /// Проверяет, открыто ли окно блокнота.
        /// </summary>
        /// <returns>Признак открытости окна блокнота.</returns>
        bool IsWindowOpened();

        /// <summary>
        /// Открыть блокнот.
        /// </summary>
        void ShowWindow();
        
        /// <summary>
        /// Закрыть окно блокнота, если окно открыто.
        /// </summary>
        void CloseWindowIfOpened();

        /// <summary>
        /// Task form of opening the notebook, for use inside task chains.
        /// </summary>
        [NotNull]
        ITask<object> CreateShowWindow();
    }
}
