/*
 * Creates tasks that finish a game level with fail, complete or cancel. Each takes the game data,
 * the inventory items, goals and moves. Fail and complete also need the player data; fail and
 * cancel take the finish reason. Complete takes bonus coins instead and yields a list of prizes.
 * Unlike the other task factories here, this interface does not extend IFactory.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Service.SQLite.PlayerGame
{
  public interface ISQLitePlayerGameTaskFactory
  {
    [NotNull]
    ITask<object> CreateFinishGameLevelWithFail([NotNull] PlayerGameData gameData, [NotNull] PlayerData playerData, [NotNull] IList<InventoryItemData> inventoryItems, FinishGameReason reason, int goals, int moves);
    [NotNull]
    ITask<IList<PrizeData>> CreateFinishGameLevelWithComplete([NotNull] PlayerGameData gameData, [NotNull] PlayerData playerData, [NotNull] IList<InventoryItemData> inventoryItems, int bonusCoins, int goals, int moves);
    [NotNull]
    ITask<object> CreateFinishGameLevelWithCancel([NotNull] PlayerGameData gameData, [NotNull] IList<InventoryItemData> inventoryItems, FinishGameReason reason, int goals, int moves);
  }
}
