/*
 * Purchasable item with a non-empty uid, a type other than None and a required price. All three
 * are checked up front and cannot change afterwards.
 */
using System;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
	/// <summary>
	/// Наименование атомарного предмета, который доступен для покупки.
	/// </summary>
	public class PurchaseItem : Model, IPurchaseItem
	{
		private string _uid;
		private IPrice _price;
		private PurchaseItemType _itemType;

		public PurchaseItem([NotNull] string uid, PurchaseItemType itemType, [NotNull] IPrice price)
		{
			if (string.IsNullOrEmpty(uid))
			{
				throw new ArgumentNullOrEmptyException(nameof(uid), uid);
			}

			if (itemType == PurchaseItemType.None)
			{
				throw new ArgumentException("Invalid purchase item type", "itemType");
			}

			if (price == null)
			{
				throw new ArgumentNullException(nameof(price));
			}

			_uid = uid;
			_price = price;
			_itemType = itemType;
		}

		public string uid => _uid;

		public IPrice price => _price;

		public PurchaseItemType type => _itemType;

		protected override void DoManagedDispose()
		{
			// Fields go back to empty values; the price reference is only released, not disposed.
			_uid = null;
			_price = null;
			_itemType = PurchaseItemType.None;
		}

		/// <summary>
		/// The price is left out of this text.
		/// </summary>
		public override string ToString() => "PurchaseItem{uid:" + _uid + ", type: " + _itemType + "}";
	}
}
