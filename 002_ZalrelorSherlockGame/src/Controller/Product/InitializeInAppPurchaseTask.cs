/*
 * Prepares in-app purchasing by fetching the product catalog, picking out the real-money product
 * uids, and passing them to the purchase service's initialization. DoExecute either succeeds at
 * once when purchasing is already initialized or requests the catalog. OnLoadProductList builds
 * the uid list and starts initialization, and OnInitializeComplete ends the task with success or
 * failure.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Service.EndPoint.Info;
using Zalrelor.Sherlock.Game.Service.EndPoint.Purchase;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;

namespace Zalrelor.Sherlock.Game.Controller.Product
{
	/// <summary>
	/// Задача инициализации покупок.
	/// </summary>
	public class InitializeInAppPurchaseTask : TaskBase
	{
		private IInfoService _infoService;
		private IPurchaseService _purchaseService;

		/// <summary>
		/// Создает экземпляр задачи.
		/// </summary>
		public InitializeInAppPurchaseTask(
			[JetBrains.Annotations.NotNull] IInfoService infoService,
			[JetBrains.Annotations.NotNull] IPurchaseService purchaseService)
		{
			_infoService = infoService ?? throw new ArgumentNullException(nameof(infoService));
			_purchaseService = purchaseService ?? throw new ArgumentNullException(nameof(purchaseService));
		}

		/// <inheritdoc/>
		protected override string errorDomain => ProductErrorCode.domain;

		/// <inheritdoc/>
		protected override LogSection defaultLogSection => LogSection.Application;

		/// <inheritdoc/>
		protected override void DoExecute()
		{
			// A repeated initialization is logged as an error but treated as success, and the
			// catalog is not reloaded.
			if (_purchaseService.isInAppPurchaseInitialized)
			{
				LogUtil.Error("IAP already initialized", nameof(InitializeInAppPurchaseTask), nameof(DoExecute));
				Succeed();
			}
			else
			{
				// Requests the catalog with type None; the response arrives in OnLoadProductList.
				_infoService.LoadProducts(PurchaseItemType.None, new DidComplete<ListResponseData<ProductData>>(OnLoadProductList));
			}
		}

		/// <inheritdoc/>
		protected override void DoInterrupt()
		{
		}

		/// <inheritdoc/>
		protected override void DoManagedDispose()
		{
			_infoService = null;
			_purchaseService = null;
		}

		private void OnLoadProductList(IResult<ListResponseData<ProductData>> res)
		{
			// Ignores the catalog response once the task has stopped working.
			if (!isWorkingPhase)
				return;

			Trace("OnLoadProductList: " + res);
			if (res.error == null)
			{
				var uidList = new List<string>();
				var list = res.data.list;

				int count = list.Count;
				for (int i = 0; i < count; ++i)
				{
					var p = list[i];
					if (p.purchaseItem.price.currency.type == CurrencyType.Real)
					{
						// Real-money items whose type requires a target are logged and left out of
						// the store catalog instead of failing the task.
						if (p.purchaseItem.type.IsRequireTarget())
						{
							LogUtil.Error("Product with Real can't has target", nameof(InitializeInAppPurchaseTask), nameof(OnLoadProductList));
							continue;
						}

						uidList.Add(p.purchaseItem.uid);
						Trace("Add to catalog item " + p.purchaseItem.uid);
					}
				}

				// Initialization is started even when no real-money uids were found, with an empty
				// list.
				_purchaseService.InitializeInAppPurchase(uidList, OnInitializeComplete);
			}
			else
			{
				FailWith(2, "Load products failed", Lang.productErrorInitializeInAppPurchasingFailed, res.error);
			}
		}

		private void OnInitializeComplete(IResult res)
		{
			if (!isWorkingPhase)
				return;

			if (res.error == null)
			{
				Succeed();
			}
			else
			{
				// Any error from store initialization fails the task, keeping the store error as
				// the parent.
				FailWith(9, "Purchase service initialize failed", Lang.productErrorInitializeInAppPurchasingFailed, res.error);
			}
		}
	}
}
