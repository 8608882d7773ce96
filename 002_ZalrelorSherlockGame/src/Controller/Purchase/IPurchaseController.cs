/*
 * Declares the purchase controller contract. Setup takes the player, window, product storage,
 * factory and error-handling collaborators. RegisterCheckout stores a checkout strategy per item
 * type. Purchases then run directly by product or product uid, or through the Purchase method
 * inherited from IPurchaseDataContext.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Purchase
{
    public interface IPurchaseController : IController, IDisposable, IPurchaseDataContext
    {
        void Setup([NotNull] IPlayerController playerController, [NotNull] IWindowController windowController,
            [NotNull] IProductStorageController productStorageController,
            [NotNull] IPurchaseModelFactory modelFactory, [NotNull] IPurchaseTaskFactory taskFactory,
            [NotNull] IErrorHandler errorHandler);

        /// <summary>
        /// Binds a checkout strategy to an item type; TProduct ties that strategy to the product
        /// class it accepts.
        /// </summary>
        void RegisterCheckout<TProduct>(PurchaseItemType itemType, [NotNull] IPurchaseCheckout<TProduct> purchaseCheckout)
            where TProduct : class, IProduct;

        // Покупки “напрямую”.
        void Checkout<TProduct>([NotNull] TProduct product, [NotNull] string transactionUid) where TProduct : class, IProduct;
        /// <summary>
        /// Overload that names the product by a non-empty uid instead of passing the product
        /// object.
        /// </summary>
        void Checkout<TProduct>([NotNull, NotEmpty] string productUid, [NotNull] string transactionUid) where TProduct : class, IProduct;

        /// <summary>
        /// Mirrors the task factory method of the same name and takes the required coin count.
        /// </summary>
        [NotNull]
        ITask<object> CreateCheckEnoughMoney(int needCoins);
    }
}
