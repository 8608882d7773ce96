// Stand-in for Unity IAP (a billing service, not rebuilt). It initialises with the products that
// the code defines and answers every purchase as unpaid (PaymentDeclined).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
        UserCancelled,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public class StoreID
    {
        public StoreID(string store, string id)
        {
            this.store = store;
            this.id = id;
        }

        public string store;
        public string id;
    }

    public class ProductCatalogItem
    {
        public string id;
        public ProductType type;
        public List<StoreID> allStoreIDs = new List<StoreID>();
    }

    public class ProductCatalog
    {
        private readonly List<ProductCatalogItem> _products = new List<ProductCatalogItem>();

        public ICollection<ProductCatalogItem> allProducts => _products;

        public void Add(ProductCatalogItem item)
        {
            _products.Add(item);
        }
    }

    /// <summary>
    /// Store-specific ids of a product. No store runs here, so they are not kept: a product goes
    /// by its own id.
    /// </summary>
    public class IDs
    {
        public void Add(string id, params string[] stores)
        {
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) : this(id, id, type)
        {
        }

        /// <summary>
        /// type is not kept, since this stub's definition has no type property, unlike Unity IAP's.
        /// </summary>
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
        }

        public string id { get; }

        /// <summary>No store runs here, so it is the product's own id.</summary>
        public string storeSpecificId { get; }

        public override bool Equals(object obj) => obj is ProductDefinition other && other.id == id;

        public override int GetHashCode() => id?.GetHashCode() ?? 0;
    }

    /// <summary>No store answers here, so every product has the nominal price of a store's test mode.</summary>
    public class ProductMetadata
    {
        public decimal localizedPrice { get; } = 0.99m;

        public string isoCurrencyCode { get; } = "USD";

        public string localizedPriceString { get; } = "$0.99";
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; }

        public ProductMetadata metadata { get; } = new ProductMetadata();

        public bool availableToPurchase => true;

        /// <summary>Set by a paid purchase only, so never here.</summary>
        public string transactionID { get; }

        public override string ToString() => $"Product{{id={definition.id}, transactionID={transactionID}}}";
    }

    public class ProductCollection
    {
        private readonly List<Product> _products = new List<Product>();

        public Product[] all => _products.ToArray();

        public Product WithID(string id) => _products.FirstOrDefault(p => p.definition.id == id);

        internal void Add(ProductDefinition definition)
        {
            if (WithID(definition.id) == null) _products.Add(new Product(definition));
        }
    }

    public class PurchaseEventArgs
    {
        /// <summary>
        /// Never assigned in this stub, so it is always null; Unity IAP fills it with the bought
        /// product.
        /// </summary>
        public Product purchasedProduct { get; }
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);

        void FetchAdditionalProducts(HashSet<ProductDefinition> additionalProducts, Action successCallback,
            Action<InitializationFailureReason> failCallback);

        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            return AddProduct(id, type);
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Initialises at once with the builder's products.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener);
            // A repeated id is skipped by ProductCollection.Add, so its first definition is the
            // one kept.
            foreach (var definition in builder.products) store.products.Add(definition);
            listener.OnInitialized(store, new ExtensionProvider());
        }

        private class ExtensionProvider : IExtensionProvider
        {
        }
    }

    /// <summary>The store behind the stand-in: a purchase fails as PaymentDeclined.</summary>
    public class StandInStore : IStoreController
    {
        private readonly IStoreListener _listener;

        internal StandInStore(IStoreListener listener)
        {
            _listener = listener;
        }

        public ProductCollection products { get; } = new ProductCollection();

        public void InitiatePurchase(Product product)
        {
            // The failure is reported inside this call, before InitiatePurchase returns, and
            // ProcessPurchase is never called.
            _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public void FetchAdditionalProducts(HashSet<ProductDefinition> additionalProducts, Action successCallback,
            Action<InitializationFailureReason> failCallback)
        {
            // Reports success at once and never calls failCallback; ids already present are
            // skipped.
            foreach (var definition in additionalProducts) products.Add(definition);
            successCallback?.Invoke();
        }

        public void ConfirmPendingPurchase(Product product)
        {
        }
    }
}
