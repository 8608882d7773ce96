/*
 * Lists the ways a game can start; None is 0 and default.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	public enum StartGameState
	{
		None,
		Normal,
		Replay,
		ReplayWithUnlimLives
	}
}
