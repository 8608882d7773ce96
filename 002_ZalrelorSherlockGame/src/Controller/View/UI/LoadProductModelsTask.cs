/*
 * Makes sure each product model in a list has its remote product attached. Execution asks the
 * storage controller which models still lack a product of the given purchase type. If none do, the
 * task succeeds at once. Otherwise it runs the storage controller's loader for that type as a
 * child task, then hands the loaded list and the _setProduct delegate to SetModelProducts for the
 * remaining models. A false result from SetModelProducts fails the task with code 2, and a loader
 * error is passed through as the task's result.
 */
using System;
using System.Collections.Generic;

using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.View.UI {
  public class LoadProductModelsTask<TProductModel, TProduct> : TaskBase
    where TProductModel : class, IProductModel<TProduct>
    where TProduct : class, IProduct {
    PurchaseItemType _type;
    /// <summary>
    /// Receives a loaded product list and one model and returns a bool. It is passed both to the
    /// filter and to SetModelProducts.
    /// </summary>
    Func<IRemoteModelList<TProduct>, TProductModel, bool> _setProduct;
    IReadOnlyList<TProductModel> _productModelList;

    /// <summary>
    /// Holds only the models the filter returned; it is set just before the loader runs and read in
    /// the loader's callback.
    /// </summary>
    IReadOnlyList<TProductModel> _notLoadedProductModelList;
    IProductStorageController _productStorageController;

    public LoadProductModelsTask(
      [NotNull] IProductStorageController productStorageController,
      [NotNull] IReadOnlyList<TProductModel> productModelList,
      PurchaseItemType type,
      [NotNull] Func<IRemoteModelList<TProduct>, TProductModel, bool> setProduct) {
      if (productStorageController == null) {
        throw new ArgumentNullException(nameof(productStorageController));
      }

      if (productModelList == null) {
        throw new ArgumentNullException(nameof(productModelList));
      }

      if (setProduct == null) {
        throw new ArgumentNullException(nameof(setProduct));
      }

      // None is rejected because the type selects which products the loader fetches.
      if (type == PurchaseItemType.None) {
        throw new ArgumentOutOfRangeException(nameof(type));
      }

      _type = type;
      _setProduct = setProduct;
      _productModelList = productModelList;
      _productStorageController = productStorageController;
    }

    protected override string errorDomain => ProductErrorCode.domain;

    protected override LogSection defaultLogSection => LogSection.Product;

    protected override void DoExecute() {
      var type = _type;
      var setProduct = _setProduct;
      var productModelList = _productModelList;
      var productStorageController = _productStorageController;

      // Example: if the filter returns a list with one model, the loader runs and only that model
      // goes to SetModelProducts. A null or empty result succeeds without loading anything.
      var notLoadedProductModelList = productStorageController.FilterNotLoadedProducts(productModelList, type, setProduct);

      if (notLoadedProductModelList != null && notLoadedProductModelList.Count > 0) {
        _notLoadedProductModelList = notLoadedProductModelList;
        ExecuteChildTask(productStorageController.CreateLoadProducts<TProduct>(type), OnProductsLoaderCompleted);
      } else {
        Succeed();
      }
    }

    void OnProductsLoaderCompleted(ITaskResult<ITask<IRemoteModelList<TProduct>>, IRemoteModelList<TProduct>> r) {
      if (r.error == null) {
        // A false result fails the task with code 2 even though the loader itself succeeded.
        if (_notLoadedProductModelList.SetModelProducts(r.data, _setProduct)) {
          Succeed();
        } else {
          var errMsg = "Requested product hasn't been loaded";
          FailWith(2, errMsg, Localization.Generated.Lang.productErrorLoadFailedMsg);
        }
      } else {
        CompleteByChild(r);
      }
    }

    protected override void DoInterrupt() { }

    protected override void DoManagedDispose() {
      _type = PurchaseItemType.None;
      _setProduct = null;
      _productModelList = null;
      _productStorageController = null;
    }
  }
}
