/*
 * Creates the player model and its parts from the options, time manager and time controller given
 * at construction. CreatePlayer assembles a new player from fresh lives, settings and inventory on
 * each call. The lives model is the only part that takes the injected dependencies. Booster
 * inventory entries are built through a generic helper that fixes the item type.
 */
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using Zalrelor.Sherlock.Game.Model.Purchase;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Player
{
  public class PlayerFactory : Factory, IPlayerFactory
  {
    private IOptionsController _optionsController;
    private ITimeManager _timeManager;
    private ITimeController _timeController;

    public PlayerFactory(
      [NotNull] IOptionsController optionsController,
      [NotNull] ITimeManager timeManager,
      [NotNull] ITimeController timeController)
    {
      if (optionsController == null) { throw new ArgumentNullException(nameof(optionsController)); }
      if (timeManager == null) { throw new ArgumentNullException(nameof(timeManager)); }
      if (timeController == null) { throw new ArgumentNullException(nameof(timeController)); }

      this._optionsController = optionsController;
      this._timeManager = timeManager;
      this._timeController = timeController;
    }

    public IPlayer CreatePlayer()
    {
      // The global:: prefix makes name lookup start at the root namespace rather than the
      // enclosing Controller.Player namespace.
      return new global::Zalrelor.Sherlock.Game.Model.Player.Player(
        CreateLives(), CreateSettings(), CreateInventory());
    }

    public IPlayerLives CreateLives()
    {
      // The options object is read at creation, so the lives model gets whatever options are
      // current at that moment.
      return new PlayerLives(_timeManager, _timeController, _optionsController.options);
    }

    public IPlayerSettings CreateSettings()
    {
      return new PlayerSettings();
    }

    public IPlayerInventory CreateInventory()
    {
      return new PlayerInventory();
    }

    public IInventoryItem<BoosterType, IBoosterProduct> CreateInventoryBooster(BoosterType item, int count = 0)
    {
      // The count defaults to 0, which gives an entry for the booster with no units.
      return CreateInventoryItem<BoosterType, IBoosterProduct>(InventoryItemType.Booster, item, count);
    }

    protected override void DoManagedDispose()
    {
      this._optionsController = null;
      this._timeController = null;
      this._timeManager = null;
    }

    /// <summary>
    /// TProduct must be a reference type implementing IProduct. The item type, item and count pass
    /// straight to the new entry.
    /// </summary>
    private IInventoryItem<TItem, TProduct> CreateInventoryItem<TItem, TProduct>(
      InventoryItemType itemType, TItem item, int count = 0)
      where TProduct : class, IProduct
    {
      return new InventoryItem<TItem, TProduct>(itemType, item, count);
    }
  }
}
