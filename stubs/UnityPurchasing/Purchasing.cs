// Stand-in for Unity IAP (UnityEngine.Purchasing): every purchase is declined unless a test calls StoreStandIn.ApproveNextPurchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
    }

    public class ProductDefinition
    {
        public string id { get; }

        public ProductType type { get; }

        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }

        public override string ToString() { return id; }
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; internal set; }

        public decimal localizedPrice { get; internal set; }

        public string isoCurrencyCode { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }

        public ProductMetadata metadata { get; }

        public bool availableToPurchase { get; internal set; }

        public string receipt { get; internal set; }

        public string transactionID { get; internal set; }

        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }

        internal Product(ProductDefinition definition, bool available)
        {
            this.definition = definition;
            // Title, price and currency are fixed here (the product id, 0 and "USD"), where Unity
            // IAP fills the metadata from the store's product details.
            metadata = new ProductMetadata { localizedTitle = definition.id, localizedPrice = 0m, isoCurrencyCode = "USD" };
            availableToPurchase = available;
        }
    }

    public class ProductCollection
    {
        readonly List<Product> items;

        internal ProductCollection(IEnumerable<Product> products) { items = products.ToList(); }

        public Product WithID(string id) { return items.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        /// <summary>
        /// The module argument is ignored and each call returns a new, empty builder.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // Answers at once: the store holds every product that was added.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Debug.Log("IAP: initialized with " + builder.products.Count + " products");
            listener.OnInitialized(new StoreController(listener, builder.products.Select(d => new Product(d, true))), new ExtensionProvider());
        }
    }

    // The only way a purchase succeeds: a test approves the next one.
    public static class StoreStandIn
    {
        internal static bool approveNext;

        public static void ApproveNextPurchase() { approveNext = true; }
    }

    class ExtensionProvider : IExtensionProvider
    {
    }

    class StoreController : IStoreController
    {
        readonly IStoreListener listener;

        public ProductCollection products { get; }

        public StoreController(IStoreListener listener, IEnumerable<Product> items)
        {
            this.listener = listener;
            products = new ProductCollection(items);
        }

        // Declines the payment unless a test approved this one purchase; the answer comes at once.
        public void InitiatePurchase(string productId)
        {
            Product product = products.WithID(productId);
            if (product == null)
            {
                Debug.Log("IAP: unknown product " + productId);
                listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable), false), PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (!StoreStandIn.approveNext)
            {
                Debug.Log("IAP: purchase of " + productId + " declined");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            StoreStandIn.approveNext = false;
            product.transactionID = Guid.NewGuid().ToString("N");
            product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"" + productId + "\"}";
            Debug.Log("IAP: purchase of " + productId + " approved by the test, transaction " + product.transactionID);
            // The PurchaseProcessingResult the listener returns is ignored here; in Unity IAP,
            // Pending leaves the transaction open until ConfirmPendingPurchase is called.
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }
}

namespace UnityEngine.Purchasing.Extension
{
}
