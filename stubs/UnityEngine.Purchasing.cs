// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: Initialize hands the listener a
// store holding the builder's products, with no prices; every purchase is answered unpaid through
// OnPurchaseFailed. Nothing here calls ProcessPurchase; only a test's own call does.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
    }

    public class ProductMetadata
    {
        public string localizedPriceString = "no price";
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        /// <summary>
        /// Every product is purchasable here; real stores can mark one unavailable.
        /// </summary>
        public bool availableToPurchase = true;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) => all.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;

        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, builder.products);
            // OnInitialized runs before Initialize returns; in Unity IAP it arrives later, once
            // the store has answered.
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public void InitiatePurchase(Product product) => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
