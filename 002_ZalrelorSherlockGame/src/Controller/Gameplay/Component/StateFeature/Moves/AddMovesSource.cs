/*
 * Names where added moves came from; None is 0 and default.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves
{
	public enum AddMovesSource
	{
		None,
		KitOfMoves,
		PassiveBooster,
		AccumulativeBonus
	}
}
