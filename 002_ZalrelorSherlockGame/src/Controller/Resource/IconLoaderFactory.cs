/*
 * Builds loader tasks for goal icons, booster icons and booster images, resolving the resource
 * controller and product task factory through dependency injection. Goal icons load directly.
 * Booster loaders chain the product loader and then the icon or image task, with Sequentially, so
 * the pictures load only after the products are in place. Each builder returns null for a null or
 * empty input, so callers must expect no task.
 */
using System.Collections.Generic;
using System.Linq;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
  /// <summary>
  /// Builds icon loaders. Booster icons and images sit on the booster products, so a booster
  /// loader first loads the missing products and then their pictures.
  /// </summary>
  public class IconLoaderFactory : FactoryByDependencyInjection, IIconLoaderFactory
  {
    public IconLoaderFactory([NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
    {
    }

    public ITask<object> CreateGoalIconsLoader(IEnumerable<IGoal> goals)
    {
      // Any() starts an enumeration of goals, and the loader enumerates them again later, so a
      // one-shot sequence would reach the loader already consumed.
      if (goals == null || !goals.Any()) return null;

      return new LoadModelIconsTask<IGoal>(Resolve<IResourceController>(), goals, Asset.GoalIcon);
    }

    public ITask<object> CreateBoosterIconsLoader(IReadOnlyList<IInventoryItem<BoosterType, IBoosterProduct>> boosters)
    {
      if (boosters == null || boosters.Count == 0) return null;

      // The products are read only when the icons load, after the product loader has set them.
      var products = boosters.Select(booster => booster.product);
      // Each product gives its own asset path through Asset.BoosterIcon(product.type), so two
      // boosters of one type ask for the same icon.
      var iconsLoader = new LoadModelIconsTask<IBoosterProduct>(Resolve<IResourceController>(), products,
        product => Asset.BoosterIcon(product.type));

      // Products load first and icons second; reversing the order would read booster.product
      // before the product loader set it.
      return CreateBoosterProductsLoader(boosters).Sequentially(iconsLoader);
    }

    public ITask<object> CreateBoosterImagesLoader(IReadOnlyList<IInventoryItem<BoosterType, IBoosterProduct>> boosters)
    {
      if (boosters == null || boosters.Count == 0) return null;

      // This selection is also deferred, so the image task reads booster.product only after the
      // product loader ahead of it has run.
      var products = boosters.Select(booster => booster.product);
      var imagesLoader = new LoadProductImagesTask<IBoosterProduct>(Resolve<IResourceController>(), products,
        product => Asset.BoosterImage(product.type));

      return CreateBoosterProductsLoader(boosters).Sequentially(imagesLoader);
    }

    /// <summary>
    /// The factory holds only what it resolves per call, so there is nothing to release.
    /// </summary>
    protected override void DoManagedDispose()
    {
    }

    [CanBeNull]
    private ITask<object> CreateBoosterProductsLoader(IReadOnlyList<IInventoryItem<BoosterType, IBoosterProduct>> boosters)
    {
      // The product task factory is resolved on each call, not cached in the factory.
      return Resolve<IProductStorageTaskFactory>().CreateLoadBoosterProducts(boosters);
    }
  }
}
