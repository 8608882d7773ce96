using Zalrelor.Sherlock.Game.Controller.Window;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	/// <summary>
	/// The error handler of the gameplay systems: cancellations are only warned about, other errors
	/// are logged.
	/// </summary>
	public interface IGameplayErrorHandler : IErrorHandler
	{
	}
}
