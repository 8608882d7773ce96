namespace Zalrelor.Sherlock.Game.Controller.Analytics
{
	/// <summary>
	/// Factory of analytics models, handed to the analytics controller at setup.
	/// </summary>
	public interface IAnalyticsModelFactory : IFactory
	{
	}
}
