namespace Zalrelor.Sherlock.Game.Controller.Analytics
{
	/// <summary>
	/// Factory of analytics tasks, handed to the analytics controller at setup.
	/// </summary>
	public interface IAnalyticsTaskFactory : IFactory
	{
	}
}
