using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Purchase
{
    /// <summary>
    /// Checkout strategy of any product type; the purchase controller keeps them by item type.
    /// </summary>
    public interface IPurchaseCheckout
    {
    }

    /// <summary>
    /// Checkout strategy for one product type; the contravariant parameter lets a checkout written
    /// for a base product type be registered for a more specific one.
    /// </summary>
    public interface IPurchaseCheckout<in TProduct> : IPurchaseCheckout
        where TProduct : IProduct
    {
        /// <summary>
        /// Builds the task that completes a purchase of one product under the given transaction
        /// uid; the task is created here, not run.
        /// </summary>
        [NotNull]
        ITask<object> CreatePurchaseCheckout([NotNull] TProduct purchasable, [NotNull] string transactionUid);
    }
}
