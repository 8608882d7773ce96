/*
 * Creates non-null SQLite-layer tasks for restoring lives, boosters of a type and count, coins,
 * stars, and unlimited lives with a DateTime. Every method except the booster one takes the
 * non-null player data. Only the booster task yields a typed value, an inventory item.
 */
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Consume
{
  public interface ISQLiteConsumeTaskFactory : IFactory
  {
    [NotNull]
    ITask<object> CreateRestoreLives([NotNull] PlayerData playerData);

    [NotNull]
    ITask<InventoryItemData> CreateBooster(BoosterType type, int count);

    [NotNull]
    ITask<object> CreateCoins([NotNull] PlayerData playerData, int numCoins);

    [NotNull]
    ITask<object> CreateStars([NotNull] PlayerData playerData, int numStars);

    [NotNull]
    ITask<object> CreateUnlimLives([NotNull] PlayerData playerData, DateTime infTime);
  }
}
