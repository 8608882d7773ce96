/*
 * Builds the task that shows a chapter's newspaper in a window the caller supplies. Both arguments
 * are required.
 */
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.View.UI.Window.Newspaper;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Chapter.Newspaper
{
	public interface INewspaperTaskFactory : IFactory
	{
		ITask<object> CreateShowNewspaperWindow([NotNull] IUINewspaperWindow window, [NotNull] IChapter chapter);
	}
}
