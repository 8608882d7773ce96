/*
 * Creates loader tasks for goal icons and for booster icons and images. Each method accepts a
 * possibly null collection, and each may itself return null.
 */
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
  /// <summary>
  /// Callers must handle a null task as well as null input, per the CanBeNull marks on each method.
  /// </summary>
  public interface IIconLoaderFactory : IFactory
  {
    // Загрузка иконок целей
    [CanBeNull]
    ITask<object> CreateGoalIconsLoader([CanBeNull] IEnumerable<IGoal> goals);

    // Загрузка иконок бустеров
    [CanBeNull]
    ITask<object> CreateBoosterIconsLoader(
      [CanBeNull] IReadOnlyList<IInventoryItem<BoosterType, IBoosterProduct>> boosters);

    // Загрузка изображений бустеров
    [CanBeNull]
    ITask<object> CreateBoosterImagesLoader(
      [CanBeNull] IReadOnlyList<IInventoryItem<BoosterType, IBoosterProduct>> boosters);

  }
}
