namespace Zalrelor.Sherlock.Game.Controller.Analytics.Event
{
	/// <summary>
	/// Debug-only analytics events.
	/// </summary>
	public interface IAnalyticsDebugEventDispatcher
	{
		/// <summary>
		/// Осуществляет событие использввания кристалов.
		/// </summary>
		/// <param name="level">Уровневень, на котором происходит использование кристалов.</param>
		/// <param name="count">Кол-во кристалов.</param>
		/// <param name="capacity">Объем пула (сколько было доступно кристалов на момент использования).</param>
		void CrystalsUsed(int level, int count, int capacity);
	}
}
