/*
 * Top-level location screen view, combining the game UI, dialog panel, background and location UI
 * into one group.
 */
using Zalrelor.Sherlock.Game.View.UI.Panel.Dialog;

namespace Zalrelor.Sherlock.Game.View.UI.Screen
{
	public interface ILocationScreenView : IGroupView, IUIComponentView
	{
		IGameScreenUIView gameUiView { get; }
		IDialogPanelView dialogPanel { get; }
		IView background { get; }

		ILocationScreenUIView uiView { get; }
	}
}
