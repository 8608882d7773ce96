namespace Zalrelor.Sherlock.Game.Component.Manager.Time
{
	/// <summary>
	/// Обновляемая сущность времени (таймер).
	/// </summary>
	public interface ITimeUpdatable
	{
		/// <summary>
		/// Times are Unix milliseconds; Added and Removed bracket the period during which Update is
		/// called.
		/// </summary>
		void Added(long currentUnixTimeMilliseconds);
		bool Update(long currentUnixTimeMilliseconds);
		void Removed();
	}
}
