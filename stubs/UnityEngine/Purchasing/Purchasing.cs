// Stands in for the Unity engine's in-app purchasing (UnityEngine.Purchasing), the store billing. There is no store here: initialization always
// fails, so nothing can be bought. A test may call the listener's callbacks itself with products it builds.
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
        public static ConfigurationBuilder Instance(StandardPurchasingModule first)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // No store answers on this device.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
        }
    }
}
