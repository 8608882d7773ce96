namespace Zalrelor.Sherlock.Game.Controller.Popup
{
	/// <summary>
	/// Controller that shows and hides popups on its active layer.
	/// </summary>
	public interface IPopupBaseController : IController
	{
	}
}
