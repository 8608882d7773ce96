/*
 * Lists the out of moves states; None is 0 and default.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves
{
	public enum OutOfMovesState
	{
		None,
		Default,
		Processing,
		Ready2Leave,
		Leaving
	}
}
