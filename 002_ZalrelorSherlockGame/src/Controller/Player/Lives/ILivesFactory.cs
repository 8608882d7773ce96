namespace Zalrelor.Sherlock.Game.Controller.Player.Lives
{
	/// <summary>
	/// Factory for lives; the lives controller owns and disposes it.
	/// </summary>
	public interface ILivesFactory : IFactory
	{
	}
}
