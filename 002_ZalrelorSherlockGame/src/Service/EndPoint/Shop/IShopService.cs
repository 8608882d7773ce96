/*
 * Shop service that purchases a product by uid and checks out a purchased product by product uid
 * and transaction uid, both non-empty. Both methods require a non-null typed completion callback.
 */
using Zalrelor.Sherlock.Game.Model.Response.Shop;
using Zalrelor.Sherlock.Game.Service.Core;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.EndPoint.Shop
{
  public interface IShopService : IService
  {
    void PurchaseProduct([NotNull] string productUid, [NotNull] DidComplete<PurchaseProductResponseData> onComplete);
    void CheckoutPurchasedProduct([NotNull, NotEmpty] string productUid, [NotNull, NotEmpty] string transactionUid, [NotNull] DidComplete<CheckoutPurchasedProductResponseData> onComplete);
  }
}
