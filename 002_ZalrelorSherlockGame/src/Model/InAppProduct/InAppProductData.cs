using Zalrelor.Sherlock.Game.Model.Data;
using UnityEngine.Purchasing;

namespace Zalrelor.Sherlock.Game.Model.InAppProduct
{
	/// <summary>
	/// Данные о продукте внутриигровой покупки.
	/// </summary>
	public class InAppProductData : IData
	{
		/// <summary>
		/// Идентификатор в магазине.
		/// </summary>
		public string storeId { get; set; }

		/// <summary>
		/// Тип продукта (расходуемый, нерасходуемый, подписка).
		/// </summary>
		public ProductType productType { get; set; }

		/// <summary>
		/// Стоимость.
		/// </summary>
		public decimal price { get; set; }

		/// <summary>
		/// Код валюты (стандарта ISO 4217).
		/// </summary>
		public string currencyCode { get; set; }

		/// <summary>
		/// Строка с локализованной стоимостью из магазина.
		/// </summary>
		/// <remarks>
		///Localized display price for product, with currency symbol, e.g. "$0.99".
		/// This price accounts for taxes in some regions
		/// (e.g. VAT in Europe) - use this price when displaying product prices in your on screen UI. Obtained through the IAP Service.
		/// </remarks>
		public string localizedPriceString { get; set; }
	}
}
