/*
 * Loads the product catalog for one purchase item type from the info service, fills in store
 * prices for items priced in real money, and hands the list to a subclass. LoadModel requests the
 * list. OnLoadProductList collects the real-money uids and either finishes at once or asks the
 * purchase service for store prices. OnLoadPrices merges those prices and drops real-money items
 * without a price. ProductsLoaded converts the list with CreateProducts and reports it through
 * OnLoadComplete, and the fields carry the server list and the requested uids between these
 * callbacks.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Remote;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Service.EndPoint.Info;
using Zalrelor.Sherlock.Game.Service.EndPoint.Purchase;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using System;
using System.Collections.Generic;
using System.Text;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Product
{
	/// <summary>
	/// Задача загрузки продукта.
	/// </summary>
	public abstract class BaseLoadProductsTask<TProductItemInfo> : LoadRemoteModelTaskBase<IRemoteModelList<TProductItemInfo>>
	{
		protected IPurchaseService _purchaseService;
		protected IInfoService _infoService;
		protected PurchaseItemType _type;
		/// <summary>
		/// Full server list from the last successful load; OnLoadPrices walks it again to merge
		/// store prices.
		/// </summary>
		protected IList<ProductData> _products;
		/// <summary>
		/// Uids sent to the store for pricing, kept only so a price-load failure can name them in
		/// its message.
		/// </summary>
		private List<string> _fetchProductUids;

		/// <summary>
		/// Создает экземпляр задачи.
		/// </summary>
		protected BaseLoadProductsTask(
			[NotNull] IPurchaseService purchaseService,
			[NotNull] IInfoService infoService,
			PurchaseItemType type,
			IRemoteModelList<TProductItemInfo> remoteList)
			: base(remoteList)
		{
			if (purchaseService == null)
				throw new ArgumentNullException(nameof(purchaseService));

			if (infoService == null)
				throw new ArgumentNullException(nameof(infoService));

			_purchaseService = purchaseService;
			_infoService = infoService;
			_type = type;
		}

		/// <inheritdoc/>
		protected override string errorDomain => ProductErrorCode.domain;

		/// <inheritdoc/>
		protected override LogSection defaultLogSection => LogSection.Product;

		/// <inheritdoc/>
		protected override void LoadModel(IRemoteModelList<TProductItemInfo> modelList)
		{
			// Starts the chain; the task's result comes later through OnLoadProductList, not from
			// this call.
			_infoService.LoadProducts(_type, new DidComplete<ListResponseData<ProductData>>(OnLoadProductList));
		}

		/// <inheritdoc/>
		protected override void FailOnLoadFailed(IError parentError, IRemoteModelList<TProductItemInfo> resultData)
		{
			FailWith(2, "Load products failed", Lang.productErrorLoadFailedMsg, parentError, resultData: resultData);
		}

		/// <inheritdoc/>
		protected override void WillDispose()
		{
			// Base cleanup runs first, then the services, lists and type are reset so the task
			// holds no references after disposal.
			base.WillDispose();

			_infoService = null;
			_purchaseService = null;
			_products = null;
			_type = PurchaseItemType.None;
			_fetchProductUids = null;
		}

		/// <summary>
		/// Turns the priced server list into the result items. Returning null means the subclass
		/// could not build them and should already have failed the task; ProductsLoaded raises its
		/// own error if it has not.
		/// </summary>
		[CanBeNull]
		protected abstract IList<TProductItemInfo> CreateProducts([NotNull] IList<ProductData> list);

		private void OnLoadProductList(IResult<ListResponseData<ProductData>> res)
		{
			// Callbacks can arrive after the task has stopped working; they are ignored then.
			if (!isWorkingPhase)
				return;

			Trace("OnLoadProductList: " + res);
			if (res.error == null)
			{
				var uidList = new List<string>();
				var list = res.data.list;
				// Kept for OnLoadPrices, which needs every item in server order, including those
				// not priced in real money.
				_products = list;

				int count = list.Count;
				for (int i = 0; i < count; ++i)
				{
					var p = list[i];
					// Only real-money items have a store price to fetch; in-game currency items
					// keep their server price.
					if (p.purchaseItem.price.currency.type == CurrencyType.Real)
					{
						uidList.Add(p.purchaseItem.uid);
						Trace("Add to catalog item " + p.purchaseItem.uid);
					}
				}

				// Three outcomes: with no real-money items there is no store call; otherwise the
				// store must already be initialized to price them, or the task fails. For example,
				// two coin items and one real item send one uid to GetProductPriceDataList.
				if (uidList.Count == 0)
				{
					ProductsLoaded(res);
				}
				else if (_purchaseService.isInAppPurchaseInitialized)
				{
					_fetchProductUids = uidList;
					Trace("FetchProducts: " + uidList.Join(", "));
					_purchaseService.GetProductPriceDataList(uidList, OnLoadPrices);
				}
				else
				{
					FailWith(8, "Unable to load item prices", Lang.productErrorLoadPricesFailedMsg);
				}
			}
			else
			{
				// A server error is not handled here; ProductsLoaded wraps it into the result
				// passed to OnLoadComplete.
				ProductsLoaded(res);
			}
		}

		private void ProductsLoaded(IResult<ListResponseData<ProductData>> res)
		{
			if (!isWorkingPhase)
				return;

			Trace("ProductsLoaded: " + res);

			IResult<IList<TProductItemInfo>> result;

			if (res.error != null)
			{
				result = new Result<IList<TProductItemInfo>>(res.error);
			}
			else
			{
				// Reached both with the raw list (no real-money items) and with the price-merged
				// list from OnLoadPrices.
				var products = CreateProducts(res.data.list);
				if (products == null)
				{
					// A null list while still working means CreateProducts returned null without
					// failing the task, so it is failed here; in either case no result is
					// reported.
					if (isWorkingPhase)
					{
						ULog.Error($"{this}- List is null, but task is not failed");
						FailWith(0, "Products list is null, but task is not failed",
							Lang.productErrorLoadFailedMsg);
					}

					return;
				}
				else
				{
					result = new Result<IList<TProductItemInfo>>(products);
				}
			}

			OnLoadComplete(result);
		}

		private void OnLoadPrices(IResult res)
		{
			if (!isWorkingPhase)
				return;

			Trace("OnLoadPrices: " + res);
			// In-game-currency products are kept as loaded; real-money products are kept only when
			// matched to a store entry with a positive price, and unmatched ones are dropped.
			var products = new List<ProductData>();
			if (res.error == null)
			{
				// Prices come back untyped; anything other than a list of in-app product data
				// counts as a failure.
				if (res.data is IList<Game.Model.InAppProduct.InAppProductData> dataList)
				{
					var ps = _products;
					int psCount = ps.Count;
					for (int i = 0; i < psCount; ++i)
					{
						var p = ps[i];
						var uid = p.purchaseItem.uid;
						if (p.purchaseItem.price.currency.type == CurrencyType.Real)
						{
							int dlCount = dataList.Count;
							// Linear search for the store entry whose storeId equals the item uid;
							// entries priced at zero or below never match.
							for (int j = 0; j < dlCount; ++j)
							{
								var data = dataList[j];
								if (uid == data.storeId && data.price > 0)
								{
									var price = p.purchaseItem.price;

									// The store price is stored in hundredths, e.g. a store price
									// of 2.5 becomes value 250, along with the store's localized
									// text and its currency code used as both code and uid.
									price.value = (uint)(data.price * 100);
									price.priceString = data.localizedPriceString;

									var currencyCode = data.currencyCode;
									price.currency = new CurrencyData
									{
										code = currencyCode,
										uid = currencyCode,
										type = CurrencyType.Real,
									};

									products.Add(p);
									// Only the first matching store entry is applied to an item.
									break;
								}
							}
						}
						else
						{
							products.Add(p);
						}
					}

					// The filtered list is wrapped as a successful response, so ProductsLoaded
					// treats it like a direct load.
					var resultData = new ListResponseData<ProductData> { list = products };
					var result = new Result<ListResponseData<ProductData>>(resultData);
					ProductsLoaded(result);
				}
				else
				{
					FailWith(5, "There is not fetched products in response", Lang.productErrorLoadPricesFailedMsg);
				}
			}
			else
			{
				// The failure message names the item type and the requested uids, or "null" when
				// none were recorded.
				var b = new StringBuilder("Load product prices failed, type: ");
				b.Append(_type);
				b.Append(", catalog: ");
				if (_fetchProductUids == null)
				{
					b.Append("null");
				}
				else
				{
					b.Append(_fetchProductUids.Join(", "));
				}

				FailWith(5, b.ToString(), Lang.productErrorLoadPricesFailedMsg, res.error);
			}
		}
	}
}
