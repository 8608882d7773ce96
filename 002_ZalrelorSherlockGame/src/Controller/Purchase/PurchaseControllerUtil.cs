/*
 * Runs a checkout when the product's concrete interface is known only at runtime. The item type,
 * taken from the product or parsed from a uid, goes to ProductUtil.InvokeActionByType. A small
 * action object then calls the generic IPurchaseController.Checkout with the matching TProduct.
 * Argument errors from the dispatch are rethrown against the caller's parameter.
 */
using Zalrelor.Sherlock.Game.Model.Purchase;
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Purchase
{
    public static class PurchaseControllerUtil
    {
        public static void CheckoutByType([NotNull] this IPurchaseController purchaseController, [NotNull] IProduct product, [NotNull] string transactionUid)
        {
            if (purchaseController == null)
                throw new ArgumentNullException("purchaseController");

            if (product == null)
                throw new ArgumentNullException("product");

            if (transactionUid == null)
                throw new ArgumentNullException("transactionUid");

            try
            {
                ProductUtil.InvokeActionByType(product.purchaseItem.type, new CallCheckoutAction(purchaseController, product, transactionUid));
            }
            catch (ArgumentException ex)
            {
                // This also catches ArgumentExceptions thrown from Checkout itself, such as the
                // one for an unregistered-type check, and reports them as an invalid product.
                throw new ArgumentException("Product is invalid", "product", ex);
            }
        }

        public static void CheckoutByUid(
            [NotNull] this IPurchaseController purchaseController,
            [NotNull] string productUid,
            [NotNull] string transactionUid)
        {
            if (purchaseController == null)
                throw new ArgumentNullException("purchaseController");

            if (productUid == null)
                throw new ArgumentNullException("productUid");

            if (transactionUid == null)
                throw new ArgumentNullException("transactionUid");

            try
            {
                // For example, "sherlock.booster.x" calls Checkout<IBoosterProduct> with the uid.
                // An unknown type parses to None and makes the dispatch throw.
                ProductUtil.InvokeActionByType(ProductUtil.GetType(productUid),
                    new CallCheckoutByUidAction(purchaseController, productUid, transactionUid));
            }
            catch (ArgumentException ex)
            {
                throw new ArgumentException("Product uid is invalid", "productUid", ex);
            }
        }

        /// <summary>
        /// Throws when the product's runtime type does not implement the interface its item type
        /// maps to, for example an item typed Booster whose object is a coin pack.
        /// </summary>
        [NotNull]
        internal static TProduct CastProduct<TProduct>([NotNull] IProduct product) where TProduct : class, IProduct
        {
            var castedProduct = product as TProduct;
            if (castedProduct == null)
                throw new ArgumentException("Inconsistent product type.", "product");

            return castedProduct;
        }
    }

    /// <summary>
    /// Checks out an already loaded product under the TProduct chosen by the dispatch.
    /// </summary>
    internal class CallCheckoutAction : IActionByProductType
    {
        private readonly IPurchaseController _purchaseController;
        private readonly IProduct _product;
        private readonly string _transactionUid;

        internal CallCheckoutAction(IPurchaseController purchaseController, IProduct product, string transactionUid)
        {
            _purchaseController = purchaseController;
            _product = product;
            _transactionUid = transactionUid;
        }

        public void Invoke<TProduct>() where TProduct : class, IProduct
        {
            _purchaseController.Checkout(PurchaseControllerUtil.CastProduct<TProduct>(_product), _transactionUid);
        }
    }

    /// <summary>
    /// Checks out by uid under the TProduct chosen by the dispatch, which loads the product before
    /// the checkout.
    /// </summary>
    internal class CallCheckoutByUidAction : IActionByProductType
    {
        private readonly IPurchaseController _purchaseController;
        private readonly string _uid;
        private readonly string _transactionUid;

        internal CallCheckoutByUidAction(IPurchaseController purchaseController, string uid, string transactionUid)
        {
            _purchaseController = purchaseController;
            _uid = uid;
            _transactionUid = transactionUid;
        }

        public void Invoke<TProduct>() where TProduct : class, IProduct
        {
            _purchaseController.Checkout<TProduct>(_uid, _transactionUid);
        }
    }
}
