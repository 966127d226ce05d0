// Stands in for the Unity engine's in-app purchasing (UnityEngine.Purchasing), the store billing. There is no store here: initialization always
// fails, so nothing can be bought. Only a test makes billing paid, by starting the player with UNITY_PURCHASING_PAID=1
// in its environment: the store then initializes with the products added, and each purchase is paid at once, with a
// Google Play receipt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
    }

    public class ProductCollection
    {
        public ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product[] all { get; }
    }

    public class Product
    {
        public Product(ProductDefinition definition, ProductMetadata metadata, string receipt)
        {
            this.definition = definition;
            this.metadata = metadata;
            this.receipt = receipt;
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public string receipt { get; }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            // The product type is dropped in this stub; Unity's ProductDefinition keeps it in its
            // type property.
            storeSpecificId = id;
        }

        public string id { get; }
        public string storeSpecificId { get; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }

        public string localizedPriceString { get; }
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule first)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // Set only by a test, through the player's environment.
        private static readonly bool Paid = Environment.GetEnvironmentVariable("UNITY_PURCHASING_PAID") == "1";

        // No store answers on this device, unless a test made billing paid.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (!Paid)
            {
                listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
                return;
            }
            // The listener is called before Initialize returns; in Unity the result arrives later,
            // once the store has answered.
            listener.OnInitialized(new PaidStore(listener, builder.Products), new PaidStore(listener, builder.Products));
        }

        // A store that pays for every product it was given; the store gives no prices.
        private class PaidStore : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener _listener;

            public PaidStore(IStoreListener listener, List<ProductDefinition> products)
            {
                _listener = listener;
                // Every product's metadata is null in this stub; in Unity each product carries the
                // store's metadata, such as its localized price.
                this.products = new ProductCollection(products.Select(p => new Product(p, null, null)).ToArray());
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(string productId)
            {
                var product = products.all.FirstOrDefault(p => p.definition.id == productId);
                if (product == null)
                {
                    _listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                var order = "GPA." + Guid.NewGuid().ToString("N");
                var json = JsonSerializer.Serialize(new Dictionary<string, string> { ["orderId"] = order, ["productId"] = productId, ["purchaseToken"] = Guid.NewGuid().ToString("N") });
                var payload = JsonSerializer.Serialize(new Dictionary<string, string> { ["json"] = json, ["signature"] = System.Convert.ToBase64String(Guid.NewGuid().ToByteArray()) });
                var receipt = JsonSerializer.Serialize(new Dictionary<string, string> { ["Store"] = "GooglePlay", ["TransactionID"] = order, ["Payload"] = payload });
                // The result of ProcessPurchase is ignored, so a Pending purchase is never
                // delivered again. Unity delivers it again on a later initialization until
                // ConfirmPendingPurchase is called.
                _listener.ProcessPurchase(new PurchaseEventArgs(new Product(product.definition, null, receipt)));
            }
        }
    }
}
