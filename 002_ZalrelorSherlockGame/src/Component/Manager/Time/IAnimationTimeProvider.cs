namespace Zalrelor.Sherlock.Game.Component.Manager.Time
{
	/// <summary>
	/// Провайдер времени для анимации.
	/// </summary>
	public interface IAnimationTimeProvider
	{
		/// <summary>
		/// Time source for animations, in seconds, so they can be driven apart from the game clock.
		/// </summary>
		float deltaTimeSeconds { get; }
		float realtimeSinceStartupSeconds { get; }
	}
}
