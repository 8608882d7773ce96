/*
 * Declares a factory for the player model and its parts: lives, settings and inventory. It also
 * builds inventory entries pairing a booster type with a count, which defaults to 0. Every method
 * is annotated never to return null.
 */
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Player
{
    public interface IPlayerFactory : IFactory
    {
        [NotNull]
        IPlayer CreatePlayer();

        [NotNull]
        IPlayerLives CreateLives();

        [NotNull]
        IPlayerSettings CreateSettings();

        [NotNull]
        IPlayerInventory CreateInventory();
        
        [NotNull]
        IInventoryItem<BoosterType, IBoosterProduct> CreateInventoryBooster(BoosterType item, int count = 0);
    }
}
