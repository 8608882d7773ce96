using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.Prize
{
	/// <summary>
	/// Данные приза.
	/// </summary>
	public class PrizeData : IData
	{
		/// <summary>
		/// Тип.
		/// </summary>
		public PrizeType type { get; set; }

		/// <summary>
		/// Количество.
		/// </summary>
		public int count { get; set; }

		/// <summary>
		/// Id.
		/// </summary>
		public int itemId { get; set; }
	}
}
