using Zalrelor.Sherlock.Game.Model.Data;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
	/// <summary>
	/// Данные продукта.
	/// </summary>
	public class ProductData : IData
	{
		// По умолчанию - по 1 выдаем.
		public int count { get; set; } = 1;

		/// <summary>
		/// It may be null, and ToString prints it as "null".
		/// </summary>
		public PurchaseItemData purchaseItem { get; set; }

		public override string ToString()
			=> "ProductData{count=" + count + ", purchaseItem=" + (purchaseItem?.ToString() ?? "null") + "}";
	}

	/// <summary>
	/// Данные продукта.
	/// </summary>
	public class ProductData<TData> : ProductData
	{
		/// <summary>
		/// дополнительные данные продукта.
		/// </summary>
		public TData data { get; set; }

		/// <summary>
		/// Repeats the base text and adds data, printing "null" when data is null.
		/// </summary>
		public override string ToString()
			=> "ProductData{count=" + count + ", purchaseItem=" + (purchaseItem?.ToString() ?? "null")
				+ ", data=" + (data?.ToString() ?? "null") + "}";
	}
}
