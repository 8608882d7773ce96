/*
 * Lets a caller trigger leaving the game.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	public interface ILeaveGameDelegate
	{
		void LeaveGame();
	}
}
