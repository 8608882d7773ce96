/*
 * Declares inventory tasks: a checkout for a booster product and a load of the kit-of-moves
 * product with its icons.
 */
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Player.Inventory
{
    public interface IInventoryTaskFactory
    {
        ITask<object> CreateBoosterProductCheckout([NotNull] IBoosterProduct product);

        [NotNull]
        ITask<object> CreateLoadKitMovesProductWithIconsTask();
    }
}
