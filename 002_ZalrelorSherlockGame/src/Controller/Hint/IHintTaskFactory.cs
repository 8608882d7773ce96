namespace Zalrelor.Sherlock.Game.Controller.Hint
{
	/// <summary>
	/// Factory of hint tasks; the hint controller owns and disposes it.
	/// </summary>
	public interface IHintTaskFactory : IFactory
	{
	}
}
