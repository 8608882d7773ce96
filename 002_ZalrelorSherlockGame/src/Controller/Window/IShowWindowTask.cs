using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Window
{
	/// <summary>
	/// Task that shows a window and completes with the data the window closed with.
	/// </summary>
	public interface IShowWindowTask<TWindow, TCloseData> : ITask<TCloseData>
		where TWindow : class, IUIWindow<TCloseData>
	{
	}
}
