/*
 * Creates the tasks behind a purchase: one runs an order built by IPurchaseModelFactory, the other
 * checks a needed coin amount.
 */
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Purchase
{
    public interface IPurchaseTaskFactory : IFactory
    {
        [NotNull]
        ITask<object> CreatePurchase<TProduct>([NotNull] IPurchaseOrder<TProduct> order) where TProduct : class, IProduct;

        [NotNull]
        ITask<object> CreateCheckEnoughMoney(int needCoins);
    }
}
