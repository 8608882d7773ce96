/*
 * Declares the inventory controller. Setup wires it to the options, purchase and analytics
 * controllers, the player factory and the inventory task factory. It holds the player's inventory
 * and spends or adds boosters by type, each change tagged with a spend or acquire context.
 */
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Player.Inventory
{
    /// <summary>
    /// Besides IController it also implements IPurchaseCheckout over booster products, so checkout
    /// of booster purchases goes through this controller.
    /// </summary>
    public interface IInventoryController : IController,
        IPurchaseCheckout<IBoosterProduct>
    {
        /// <summary>
        /// The inventory is settable, so the inventory model can be assigned from outside after
        /// creation.
        /// </summary>
        IPlayerInventory inventory { get; set; }

        void Setup(
            [NotNull] IOptionsController optionsController,
            [NotNull] IPurchaseController purchaseController,
            [NotNull] IAnalyticsController analyticsController,
            [NotNull] IPlayerFactory playerFactory,
            [NotNull] IInventoryTaskFactory inventoryFactory);

        /// <summary>
        /// Потратить бустер.
        /// </summary>
        /// <param name="boosterType">Тип бустера.</param>
        /// <param name="context">Контекст расхода бустера.</param>
        void SpendBooster(BoosterType boosterType, ItemSpendContext context);

        /// <summary>
        /// Добавить бустеров.
        /// </summary>
        /// <param name="boosterType">Тип бустера.</param>
        /// <param name="count">Количество.</param>
        /// <param name="context">Контекст получения бустера.</param>
        void AddBoosters(BoosterType boosterType, int count, ItemAcquireContext context);

        /// <summary>
        /// Its signature matches the method of the same name on IInventoryTaskFactory.
        /// </summary>
        [NotNull]
        ITask<object> CreateLoadKitMovesProductWithIconsTask();
    }
}
