/*
 * Names player action kinds to filter; None is 0 and default.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.PlayerAction
{
	public enum PlayerActionFilter
	{
		None,
		ElementSwap,
		SuperComboActivate,
		ComboSwapActivate,
	}
}
