/*
 * Callback-based info queries: load the product list for one purchase item type, and load the
 * saved game. Both callbacks may be null.
 */
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Model.Response.Info;
using Zalrelor.Sherlock.Game.Service.Core;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.EndPoint.Info
{
  public interface IInfoService : IService
  {
    void LoadProducts(PurchaseItemType type, [CanBeNull] DidComplete<ListResponseData<ProductData>> onComplete);
    void LoadSavedGame([CanBeNull] DidComplete<LoadSavedGameResponseData> onComplete);
  }
}
