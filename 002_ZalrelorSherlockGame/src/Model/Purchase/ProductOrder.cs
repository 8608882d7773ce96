using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
	/// <summary>
	/// Содержато заказа продукта.
	/// </summary>
	/// <typeparam name="TProduct">Тип продукта.</typeparam>
	public class ProductOrder<TProduct> : IPurchaseOrder<TProduct> where TProduct : class, IProduct
	{
		/// <summary>
		/// Продукт.
		/// </summary>
		[NotNull]
		private readonly TProduct _product;

		/// <summary>
		/// A null product throws. The order only wraps the product and never disposes it.
		/// </summary>
		public ProductOrder([NotNull] TProduct product)
		{
			if (product == null)
			{
				throw new ArgumentNullException(nameof(product));
			}

			_product = product;
		}

		/// <summary>
		/// Заказанный/оплаченный продукт.
		/// </summary>
		public TProduct product => _product;
	}
}
