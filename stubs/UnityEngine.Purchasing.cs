// Stand-in for Unity's in-app purchasing service: there is no real store behind it, and every purchase is declined unless a test sets StandInStoreController.answerPaid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    // The stand-in never fails to initialize, so no reason is ever given.
    public enum InitializationFailureReason
    {
    }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductType type { get; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }

        public Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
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
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(new ProductDefinition(id, type)));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // Initializes at once with the stand-in store.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitialized(new StandInStoreController(listener, builder.products), new StandInExtensionProvider());
        }
    }

    public class StandInExtensionProvider : IExtensionProvider
    {
    }

    public class StandInStoreController : IStoreController
    {
        /// <summary>
        /// For tests only: when true, purchases are answered as paid. Game code must never set it.
        /// </summary>
        public static bool answerPaid;

        private readonly IStoreListener listener;
        private readonly List<Product> products;

        public StandInStoreController(IStoreListener listener, List<Product> products)
        {
            this.listener = listener;
            this.products = products;
        }

        public void InitiatePurchase(string productId)
        {
            Product product = products.Find(p => p.definition.id == productId);
            if (product == null)
            {
                // An id that was never added still gets a product and is paid or declined, whereas
                // Unity's store fails such a purchase as unavailable.
                product = new Product(new ProductDefinition(productId, ProductType.NonConsumable));
            }
            if (answerPaid)
            {
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
            {
                Debug.Log("Store stand-in declined the purchase of " + productId + " (no real store, nothing was paid).");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
