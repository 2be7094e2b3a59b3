// Stand-in for the in-app purchasing service: the calls shaped as the real package's API, with no store behind
// them. Every purchase is declined (unpaid) unless a test plugs in a store of its own.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, UserCancelled, PaymentDeclined, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
        public PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    // Stand-in hook: the store that answers a purchase. The stand-in's own store declines every purchase.
    public interface IStore
    {
        bool Purchase(ProductDefinition product);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private class Declining : IStore
        {
            public bool Purchase(ProductDefinition product) { return false; }
        }

        public static IStore store = new Declining();
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
        internal static void Reset() { store = new Declining(); }
    }

    public class ConfigurationBuilder
    {
        internal List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private class Controller : IStoreController, IExtensionProvider
        {
            internal IStoreListener listener;
            internal List<ProductDefinition> products;

            public void InitiatePurchase(string productId)
            {
                // The ProcessPurchase result is dropped here; in Unity IAP a Pending result leaves
                // the purchase open until it is confirmed.
                ProductDefinition definition = products.Find(p => p.id == productId);
                Product product = new Product { definition = definition };
                if (definition == null) listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                else if (StandardPurchasingModule.store.Purchase(definition)) listener.ProcessPurchase(new PurchaseEventArgs(product));
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Controller controller = new Controller { listener = listener, products = builder.products };
            // Initialization always succeeds at once, inside this call, and the builder's modules
            // are ignored; Unity IAP initializes asynchronously and can end in OnInitializeFailed.
            listener.OnInitialized(controller, controller);
        }
    }
}
