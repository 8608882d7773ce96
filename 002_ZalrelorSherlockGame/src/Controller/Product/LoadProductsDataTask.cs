/*
 * Loads the product catalog for one type as raw ProductData, relying on the base class for the
 * server request and the store price merge, with no conversion step.
 */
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
	public class LoadProductsDataTask : BaseLoadProductsTask<ProductData>
	{
		/// <summary>
		/// Создает экземпляр задачи.
		/// </summary>
		public LoadProductsDataTask(
			[JetBrains.Annotations.NotNull] IPurchaseService purchaseService,
			[JetBrains.Annotations.NotNull] IInfoService infoService,
			PurchaseItemType type,
			IRemoteModelList<ProductData> remoteList)
			: base(purchaseService,infoService, type, remoteList)
		{
		}

		/// <inheritdoc/>
		protected override void DoInterrupt()
		{
		}

		/// <inheritdoc/>
		protected override void DoManagedDispose()
		{
		}

		/// <summary>
		/// Returns the price-merged list unchanged; it is never null, so the null-list failure in
		/// ProductsLoaded cannot happen for this task.
		/// </summary>
		protected override IList<ProductData> CreateProducts(IList<ProductData> list)
		{
			return list;
		}
	}
}
