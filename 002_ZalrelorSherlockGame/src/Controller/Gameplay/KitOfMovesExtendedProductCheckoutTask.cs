/*
 * Applies a purchased extended-moves kit to the running gameplay. If the game is out of moves, it
 * grants the product's moves, one booster per listed booster type and any listed bonuses, then
 * closes the add-moves window and succeeds. In any other state it still closes the window, then
 * fails with an inventory error. Everything is set through the constructor, so the task needs no
 * Setup call. The product itself is held by the base class as _product.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Player.Inventory;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model.KitOfMovesExtended;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay {
  public class KitOfMovesExtendedProductCheckoutTask
    : PurchaseCheckoutTaskBase<IKitOfMovesExtendedProduct>
  {
    private IGameUIController _gameUIController;
    private IInventoryController _inventoryController;
    private IGameplay _gameplay;

    public KitOfMovesExtendedProductCheckoutTask(
        [NotNull] IGameUIController gameUIController,
        [NotNull] IInventoryController inventoryController,
        [NotNull] IGameplay gameplay,
        [NotNull] IKitOfMovesExtendedProduct product) : base(product) {
      if (gameUIController == null) {
        throw new ArgumentNullException(nameof(gameUIController));
      }
      if (inventoryController == null) {
        throw new ArgumentNullException(nameof(inventoryController));
      }
      if (gameplay == null) {
        throw new ArgumentNullException(nameof(gameplay));
      }
      
      _gameplay = gameplay;
      _gameUIController = gameUIController;
      _inventoryController = inventoryController;
    }

    protected override string errorDomain => InventoryErrorCode.domain;

    protected override void DoExecute() {
      // The purchase is applied only in the out-of-moves state. The add-moves window is closed on
      // both branches, so it does not stay open once the task ends.
      if (_gameplay.state == GameState.OutOfMoves) {
        // Moves, boosters and bonuses are all tagged as purchased, so the gameplay and inventory
        // record where they came from.
        _gameplay.AddMoves(_product.numMoves, ItemAcquireContext.Purchased);
        AddBoosters();
        // A null or empty bonus list skips AddBonus completely.
        if (_product.listBonusTypes != null && _product.listBonusTypes.Length != 0) {
          _gameplay.AddBonus(_product.listBonusTypes, ItemAcquireContext.Purchased);
        }
        _gameUIController.CloseAddMovesWindow();
        Succeed();
      } else {
        _gameUIController.CloseAddMovesWindow();
        FailWith(
            InventoryErrorCode.domain,
            1,
            $"Game state is incorrect",
            Lang.inventoryErrorIncorrectGameStateMsg);
      }
    }

    protected override void DoInterrupt() {
    }

    protected override void DoManagedDispose() {
      _gameplay = null;
      _gameUIController = null;
      _inventoryController = null;
    }

    /// <summary>
    /// Each entry in listBoosterTypes grants exactly one booster. A type listed twice is granted
    /// twice, and a null or empty list grants nothing.
    /// </summary>
    private void AddBoosters() {
      var boosterTypes = _product.listBoosterTypes;
      if (boosterTypes != null && boosterTypes.Length != 0) {
        var length = boosterTypes.Length;
        var inventoryController = _inventoryController;
        for (var i = 0; i < length; i++) {
          var boosterType = boosterTypes[i];
          inventoryController.AddBoosters(
            boosterType,
            1,
            ItemAcquireContext.Purchased);
        }
      }
    }
  }
}
