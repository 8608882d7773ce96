namespace Zalrelor.Sherlock.Game.Component.Manager.Time
{
	/// <summary>
	/// Провайдер текущего времени.
	/// </summary>
	public interface ITimeProvider
	{
		/// <summary>
		/// Current time in milliseconds, as a long so large values do not overflow.
		/// </summary>
		long currentTimeMilliseconds { get; }
	}
}
