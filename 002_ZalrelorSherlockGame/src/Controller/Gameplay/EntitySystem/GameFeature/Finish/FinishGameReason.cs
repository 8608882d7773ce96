/*
 * Lists the reasons a game can finish; None is 0 and default.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish
{
	public enum FinishGameReason
	{
		None,
		Complete,
		Fail,
		Interrupt,
		NotPlayed,
		CloseApp,
		OutOfMoves,
		OutOfMovesFailed
	}
}
