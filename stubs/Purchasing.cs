// Stand-in for the store's purchasing package (namespaces UnityEngine.Purchasing and .Extension), a billing
// service: it initializes at once with the products asked for, priced from its own small catalogue, and answers
// every purchase unpaid. Only a test's own call to CompletePurchase can make a purchase go through.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, UserCancelled, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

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
        public ProductType type;
    }

    public class ProductMetadata
    {
        public decimal localizedPrice;
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase = true;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // The stand-in's own catalogue: one price by kind of product.
        static readonly Dictionary<ProductType, decimal> Prices = new Dictionary<ProductType, decimal>
        {
            [ProductType.Consumable] = 0.99m, [ProductType.NonConsumable] = 1.99m, [ProductType.Subscription] = 4.99m,
        };

        static Store store;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            store = new Store(listener);
            foreach (ProductDefinition d in builder.products)
            {
                decimal price = Prices[d.type];
                store.products.all.Add(new Product
                {
                    definition = d,
                    metadata = new ProductMetadata { localizedPrice = price, localizedPriceString = "$" + price.ToString(System.Globalization.CultureInfo.InvariantCulture) },
                });
            }
            // OnInitialized is called before Initialize returns, unlike Unity IAP, whose
            // initialization finishes later.
            listener.OnInitialized(store, store);
        }

        /// <summary>For tests only: the store reports the product as paid, through ProcessPurchase.</summary>
        public static PurchaseProcessingResult CompletePurchase(string productId) =>
            store.listener.ProcessPurchase(new PurchaseEventArgs(store.products.WithID(productId)));

        class Store : IStoreController, IExtensionProvider
        {
            internal readonly IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();
            public Store(IStoreListener listener) { this.listener = listener; }
            public void InitiatePurchase(Product product) => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
