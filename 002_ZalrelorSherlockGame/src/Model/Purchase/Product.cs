/*
 * Abstract base for purchasable products that requires a purchase item when built and owns it:
 * disposing the product disposes the item and clears the reference.
 */
using System;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
	/// <summary>
	/// Наименование атомарного предмета, который доступен для покупки.
	/// </summary>
	public abstract class Product : Model, IProduct
	{
		[DisposeMode(DisposeModeType.Required)]
		private IPurchaseItem _purchaseItem;

		protected Product([NotNull] IPurchaseItem item)
		{
			if (item == null)
			{
				throw new ArgumentNullException(nameof(item));
			}

			_purchaseItem = item;
		}

		/// <summary>
		/// Наименование продукта.
		/// </summary>
		public IPurchaseItem purchaseItem => _purchaseItem;

		#region Методы IModel
		protected override void DoManagedDispose()
		{
			// The null check covers the case where the field has already been cleared.
			_purchaseItem?.Dispose();
			_purchaseItem = null;
		}
		#endregion
	}
}
