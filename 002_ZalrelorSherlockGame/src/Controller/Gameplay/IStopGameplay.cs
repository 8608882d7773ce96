/*
 * Lets a caller leave gameplay or stop gameplay.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	public interface IStopGameplay
	{
		void LeaveGameplay();
		void StopGameplay();
	}
}
