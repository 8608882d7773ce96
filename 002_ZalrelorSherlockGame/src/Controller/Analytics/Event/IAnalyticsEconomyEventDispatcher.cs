using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Purchase;

namespace Zalrelor.Sherlock.Game.Controller.Analytics.Event
{
	/// <summary>
	/// Economy events for gaining and spending items and for store activity.
	/// </summary>
	public interface IAnalyticsEconomyEventDispatcher
	{
		/// <summary>
		/// Осуществляет событие получения ресурсов.
		/// </summary>
		/// <param name="type">Тип полученного ресурса.</param>
		/// <param name="context">Контекст получения.</param>
		/// <param name="count">Кол-во полученных ресурсов.</param>
		/// <param name="levelNum">Номер уровня, на котором получен ресурс.</param>
		/// <param name="itemId">UID ресурса, по которому был получен первый результат игры.</param>
		/// <param name="transactionId">UID транзакции, в которой был получен ресурс.</param>
		void PlayerItemAcquire(PlayerItemType type, ItemAcquireContext context,
			int count, int levelNum, ushort season, ushort chapter, [NotNull, NotEmpty] string itemId,
			string transactionId = null);

		/// <summary>
		/// Осуществляет событие потраты ресурсов.
		/// </summary>
		/// <param name="type">Тип потраченного ресурса.</param>
		/// <param name="context">Контекст потраты.</param>
		/// <param name="count">Кол-во потраченных ресурсов.</param>
		/// <param name="levelNum">Номер уровня, на котором был потрачен ресурс.</param>
		/// <param name="itemId">UID ресурса, по которому была произведена покупка.</param>
		/// <param name="transactionId">UID транзакции, в которой был потрачен ресурс.</param>
		void PlayerItemSpend(PlayerItemType type, ItemSpendContext context,
			int count, int levelNum, ushort season, ushort chapter, [NotNull, NotEmpty] string itemId,
			string transactionId = null);

		/// <summary>
		/// Осуществляет событие show_store.
		/// </summary>
		/// <param name="itemType">Тип предмета.</param>
		/// <param name="currencyType">Способ оплаты.</param>
		void StoreOpen(PurchaseItemType itemType, CurrencyType currencyType);

		/// <summary>
		/// Осуществляет событие purchase.
		/// </summary>
		/// <param name="uid">UID товара в сторе (как он называется в гугл плэй).</param>
		/// <param name="type">Тип предмета.</param>
		/// <param name="price">Цена.</param>
		/// <param name="currencyType">Тип валюты (за что ее купили).</param>
		/// <param name="currencyUid">UID валюты (за что ее купили).</param>
		/// <param name="count">Кол-во предметов.</param>
		/// <param name="itemId">UID предмета (если есть, например, UID бустера).</param>
		void ProductPurchase(string uid, PurchaseItemType type, int price, CurrencyType currencyType, string currencyUid, int count, string itemId = null);
	}
}
