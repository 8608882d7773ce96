/*
 * Loads the product catalog for one type and turns each ProductData into a TProduct through a
 * product factory, building on the base class's server request and store price merge.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Remote;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Service.EndPoint.Info;
using Zalrelor.Sherlock.Game.Service.EndPoint.Purchase;
using Zalrelor.UnityCoreLib.Core.Result;

namespace Zalrelor.Sherlock.Game.Controller.Product
{
	/// <summary>
	/// Задача загрузки продукта.
	/// </summary>
	public class LoadProductsTask<TProduct> : BaseLoadProductsTask<TProduct>
		where TProduct : class, IProduct
	{
		/// <summary>
		/// Set in the constructor and cleared on disposal; CreateProducts reads it on each call.
		/// </summary>
		private IProductFactory _productFactory;

		/// <summary>
		/// Создает экземпляр задачи.
		/// </summary>
		public LoadProductsTask(
			[JetBrains.Annotations.NotNull] IProductFactory productFactory,
			[JetBrains.Annotations.NotNull] IPurchaseService purchaseService,
			[JetBrains.Annotations.NotNull] IInfoService infoService,
			PurchaseItemType type,
			IRemoteModelList<TProduct> remoteList)
			: base(purchaseService, infoService, type, remoteList)
		{
			if (productFactory == null)
				throw new ArgumentNullException(nameof(productFactory));

			_productFactory = productFactory;
		}

		/// <inheritdoc/>
		protected override void DoInterrupt()
		{
		}

		/// <inheritdoc/>
		protected override void DoManagedDispose()
		{
			_productFactory = null;
		}

		/// <summary>
		/// Builds one product per entry, in list order. The first entry whose creation throws fails
		/// the whole task, so no partial list is ever reported.
		/// </summary>
		protected override IList<TProduct> CreateProducts(IList<ProductData> list)
		{
			var outList = new List<TProduct>();
			var factory = _productFactory;
			int count = list.Count;
			for (int i = 0; i < count; ++i)
			{
				try
				{
					var product = Purchase.ProductUtil.CreateProductByData<TProduct>(factory, list[i]);
					outList.Add(product);
				}
				catch (Exception e)
				{
					FailWithException(4, GetReason("Can't create product for data", nameof(CreateProducts)),
						Localization.Generated.Lang.productErrorCantCreateProductByDataMsg, e);
					// Null tells ProductsLoaded that creation failed; the task has already been
					// failed just above, so no result is reported.
					return null;
				}
			}

			return outList;
		}
	}
}
