/*
 * A tutorial-window task that can also be skipped while it runs.
 */
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Tutorial
{
	public interface IShowTutorialWindowTask : ITask<object>
	{
		void Skip();
	}
}
