/*
 * Creates non-null tasks for purchasing a product by uid and for checking out a purchased product
 * by non-empty product and transaction uids.
 */
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Model.Response.Shop;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.EndPoint.Shop
{
  public interface IShopServiceTaskFactory : IFactory
  {
    [NotNull]
    ITask<PurchaseProductResponseData> CreatePurchaseProductTask(string productUid);

    [NotNull]
    ITask<CheckoutPurchasedProductResponseData> CreateCheckoutPurchasedProduct([NotNull, NotEmpty] string productUid, [NotNull, NotEmpty] string transactionUid);
  }
}
