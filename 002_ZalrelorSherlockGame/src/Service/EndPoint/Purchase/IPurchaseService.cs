/*
 * Remote purchase service that reports whether in-app purchasing is initialized and initializes it
 * for a list of product uids. It also fetches price data or products by uid and purchases one
 * product. Results arrive through DidComplete callbacks, and FetchProducts requires a non-null,
 * non-empty uid list.
 */
using Zalrelor.Sherlock.Game.Service.Core;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Service.EndPoint.Purchase
{
  /// <summary>
  /// Сервис по работе с удалёнными покупками.
  /// </summary>
  public interface IPurchaseService : IService
  {
    bool isInAppPurchaseInitialized { get; }

    void GetProductPriceDataList(IList<string> uids, DidComplete onComplete);

    void InitializeInAppPurchase(IList<string> uids, DidComplete onComplete);

    void FetchProducts([NotNull, Sherlock.Support.Attribute.NotEmpty] IList<string> uids, DidComplete onComplete);

    void PurchaseProduct([NotNull] string productUid, [NotNull] DidComplete onComplete);
  }
}
