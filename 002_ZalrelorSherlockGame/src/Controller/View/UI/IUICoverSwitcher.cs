/*
 * Adds or removes a cover mode for each window, keyed by the IUIWindow instance.
 */
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Window;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
	public interface IUICoverSwitcher
	{
		void AddCoverState(IUIWindow key, CoverMode coverMode);

		void RemoveCoverState(IUIWindow key);
	}
}
