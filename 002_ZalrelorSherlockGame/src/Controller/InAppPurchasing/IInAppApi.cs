/*
 * Wraps a Unity IAP store. Initialize takes a catalog and four callbacks shaped like the store
 * listener's, and the other members read products, start purchases, fetch more products and
 * confirm pending ones. The Product alias inside the namespace is needed because name lookup would
 * otherwise find the Product namespace under Zalrelor.Sherlock.Game.Controller before it reaches
 * the file-level using directives.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using UnityEngine.Purchasing;

namespace Zalrelor.Sherlock.Game.Controller.InAppPurchasing
{
    using Product = UnityEngine.Purchasing.Product;

    public interface IInAppApi : IDisposable
    {
        bool isInitialized { get; }

        IList<Product> products { get; }

        Product GetProduct(string productId);
        void Initialize([NotNull] ProductCatalog catalog,
            [NotNull] OnInAppInitializeCompleteHandler onInitializeComplete,
            [NotNull] OnInAppInitializeFailedHandler onInitializeFailed,
            [NotNull] OnInAppProcessPurchaseHandler onProcessPurchase,
            [NotNull] OnInAppPurchaseFailedHandler onPurchaseFailed);
        void InitiatePurchase(Product product, OnInAppProcessPurchaseHandler onProcessPurchase, OnInAppPurchaseFailedHandler onPurchaseFailed);
        void FetchProducts(HashSet<ProductDefinition> productsHashSet, Action onProductsFetchedCallback, Action<InitializationFailureReason> onInitializeFailedCallback);
        void ConfirmPendingPurchase(Product product);
    }

    public delegate void OnInAppInitializeCompleteHandler(IStoreController controller, IExtensionProvider extensions);
    public delegate void OnInAppInitializeFailedHandler(InitializationFailureReason error);

    /// <summary>
    /// In Unity IAP a Pending result keeps the purchase open until it is confirmed, and
    /// ConfirmPendingPurchase takes the Product to confirm; a Complete result ends the purchase.
    /// </summary>
    public delegate PurchaseProcessingResult OnInAppProcessPurchaseHandler(PurchaseEventArgs result);
    public delegate void OnInAppPurchaseFailedHandler(Product product, PurchaseFailureReason error, string description = null);
}
