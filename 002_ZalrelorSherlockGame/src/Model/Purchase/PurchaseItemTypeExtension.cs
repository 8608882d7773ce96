namespace Zalrelor.Sherlock.Game.Model.Purchase
{
	/// <summary>
	/// Раширение для процедуры покупки.
	/// </summary>
	public static class PurchaseItemTypeExtension
	{
		/// <summary>
		/// Признак того, что запрос на покупку требует указания цели для покупки.
		/// Например: обмен монет на время требует target - id миссии.
		/// </summary>
		/// <param name="type">Тип комплекта покупки.</param>
		public static bool IsRequireTarget(this PurchaseItemType type)
		{
			// Only SpeedUpAction needs a target. Every other type returns false.
			return type == PurchaseItemType.SpeedUpAction;
		}
	}
}
