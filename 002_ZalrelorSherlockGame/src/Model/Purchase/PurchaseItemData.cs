/*
 * Serializable plain record of a purchase item's uid, type and price data; ToString prints a
 * missing price as the word null rather than failing.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Data;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
	/// <summary>
	/// Данные предмета покупки.
	/// </summary>
	[Serializable]
	public class PurchaseItemData : IData
	{
		public string uid;

		public PurchaseItemType type;

		public PriceData price;

		public override string ToString()
			=> "PurchaseItemData{uid=" + uid + ", type=" + type + ", price=" + (price?.ToString() ?? "null") + "}";
	}
}
