// Stand-in for Unity's in-app purchasing (UnityEngine.Purchasing), a billing service that is not rebuilt.
// Initializing answers at once with one product per added id, available, with no prices; every purchase
// is answered as unpaid through OnPurchaseFailed, and a restore restores nothing. Only a caller of the
// listener's own ProcessPurchase completes a purchase.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum InitializationFailureReason
    {
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;

        public ProductDefinition(string id) {
            this.id = id;
            storeSpecificId = id;
        }
    }

    public class ProductMetadata
    {
        public string isoCurrencyCode;
        public string localizedPriceString;

        public ProductMetadata(string isoCurrencyCode, string localizedPriceString) {
            this.isoCurrencyCode = isoCurrencyCode;
            this.localizedPriceString = localizedPriceString;
        }
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase = true;

        public Product(ProductDefinition definition, ProductMetadata metadata) {
            this.definition = definition;
            this.metadata = metadata;
        }
    }

    public class ProductCollection
    {
        public Product[] all;

        public ProductCollection(Product[] all) {
            this.all = all;
        }

        public Product WithID(string id) {
            return Array.Find(all, p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;

        public PurchaseEventArgs(Product purchasedProduct) {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) {
            return new ConfigurationBuilder();
        }

        public void AddProduct(string id, ProductType type) {
            // The ProductType is dropped here, whereas Unity's builder keeps it on each product's
            // definition.
            products.Add(new ProductDefinition(id));
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in builder.products) {
                products.Add(new Product(definition, new ProductMetadata("", "")));
            }
            StoreController store = new StoreController(listener, new ProductCollection(products.ToArray()));
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>
    /// The store's side: it sells nothing here, so every purchase comes back unpaid.
    /// </summary>
    public class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private IStoreListener listener;

        public StoreController(IStoreListener listener, ProductCollection products) {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product) {
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback) {
            // Always answers false, which Unity's Apple extension uses to signal a failed restore
            // rather than a restore with nothing to return.
            callback(false);
        }
    }
}
