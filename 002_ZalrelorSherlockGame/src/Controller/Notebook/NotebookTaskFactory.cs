/*
 * Produces notebook show tasks by resolving ShowNotebookWindowTask from the dependency injection
 * container, which supplies its constructor dependencies. It then passes the window, chapter and
 * investigation for this call to the task's Setup.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.View.UI.Window.Notebook;
using Zalrelor.Sherlock.Game.Model.Investigation;

namespace Zalrelor.Sherlock.Game.Controller.Notebook
{
    public class NotebookTaskFactory : FactoryByDependencyInjection, INotebookTaskFactory
    {
        public NotebookTaskFactory([NotNull] IDependencyInjection dependencyInjection)
            : base(dependencyInjection)
        {
        }

        public ITask<object> CreateShowNotebookWindow(IUINotebookWindow window, IChapter chapter, IInvestigation investigation)
        {
            var task = Resolve<ShowNotebookWindowTask>();
            // Setup must run before the task executes, because it stores the window, chapter and
            // investigation the task shows.
            task.Setup(window, chapter, investigation);

            return task;
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
