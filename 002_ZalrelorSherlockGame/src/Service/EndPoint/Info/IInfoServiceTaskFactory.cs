/*
 * Creates non-null tasks for loading a product list by purchase item type and for loading saved
 * game data.
 */
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Model.Response.Info;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.EndPoint.Info
{
  public interface IInfoServiceTaskFactory : IFactory
  {
    [NotNull]
    ITask<ListResponseData<ProductData>> CreateLoadProducts(PurchaseItemType type);
    [NotNull]
    ITask<LoadSavedGameResponseData> CreateLoadSavedGameData();
  }
}
