/*
 * Creates non-null SQLite tasks for common player and product work. These cover purchasing a
 * product and checking out a purchased one for given player and product data, reading one product
 * by non-empty uid or every product of a purchase item type, and reading the player. The checkout
 * task yields a string.
 */
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Service.SQLite
{
  public interface ISQLiteCommonTaskFactory : IFactory
  {
    [NotNull]
    ITask<object> CreatePurchase([NotNull] PlayerData playerData, [NotNull] ProductData productData);

    [NotNull]
    ITask<string> CreateCheckoutPurchasedProduct([NotNull] PlayerData playerData, [NotNull] ProductData productData);

    [NotNull]
    ITask<ProductData> CreateGetProductData([NotNull, NotEmpty] string productUid);

    [NotNull]
    ITask<IList<ProductData>> CreateGetProductDataList(PurchaseItemType purchaseItemType);

    [NotNull]
    ITask<PlayerData> CreateGetPlayer();
  }
}
