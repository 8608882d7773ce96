/*
 * State switcher specialised to the booster view states, with no added behaviour.
 */
using Zalrelor.Sherlock.Game.View.UI.State;

namespace Zalrelor.Sherlock.Game.View.UI.Gameplay
{
	public class UIBoosterViewStateBehaviour : StateBehaviour<UIBoosterViewState>
	{
	}
}
