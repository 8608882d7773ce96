/*
 * Creates purchase orders by wrapping a product in a ProductOrder; a null product throws
 * ArgumentNullException.
 */
using Zalrelor.Sherlock.Game.Model.Purchase;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Purchase
{
	/// <summary>
	/// Фабрика объектов данных для покупок.
	/// </summary>
	public class PurchaseModelFactory : Factory, IPurchaseModelFactory
	{
		public IPurchaseOrder<TProduct> CreateOrder<TProduct>(TProduct product)
			where TProduct : class, IProduct
		{
			if (product == null)
				throw new ArgumentNullException(nameof(product));

			return new ProductOrder<TProduct>(product);
		}

		/// <inheritdoc/>
		protected override void DoManagedDispose()
		{
		}
	}
}
