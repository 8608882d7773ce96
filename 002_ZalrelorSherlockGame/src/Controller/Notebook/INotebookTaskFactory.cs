/*
 * Declares a factory whose single method builds a task that prepares a notebook window from a
 * chapter and an investigation. All three inputs and the returned task are annotated as never
 * null.
 */
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.View.UI.Window.Notebook;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Notebook
{
    public interface INotebookTaskFactory : IFactory
    {
        /// <summary>
        /// Создать задачу на инициализацию окна блокнота.
        /// </summary>
        /// <returns>Задача.</returns>
        [NotNull]
        ITask<object> CreateShowNotebookWindow(
            [NotNull] IUINotebookWindow window,
            [NotNull] IChapter chapter,
            [NotNull] IInvestigation investigation);
    }
}
