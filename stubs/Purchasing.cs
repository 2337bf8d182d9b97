// Stand-in for Unity IAP's store (UnityEngine.Purchasing): a billing stand-in that answers unpaid.
// Only a test's own call sets answersPaid; no key, setting or start does.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }
    public enum InitializationFailureReason { PurchasingUnavailable }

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
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class ProductDefinition { public string id; }
    public class Product { public ProductDefinition definition; }
    public class PurchaseEventArgs { public Product purchasedProduct; }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> products = new List<string>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // Set only by a test, to have the store answer paid
        public static bool answersPaid;

        /// <summary>
        /// Calls OnInitialized at once with null extensions and never calls OnInitializeFailed,
        /// whereas Unity IAP reports back asynchronously once the store has been reached.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) =>
            listener.OnInitialized(new Store { listener = listener, products = builder.products }, null);

        class Store : IStoreController
        {
            internal IStoreListener listener;
            internal List<string> products;

            public void InitiatePurchase(string productId)
            {
                var product = new Product { definition = new ProductDefinition { id = productId } };
                bool paid = answersPaid && products.Contains(productId);
                Console.WriteLine($"Store: purchase of {productId} " + (paid ? "paid" : "not paid"));
                // The value ProcessPurchase returns is ignored, so a Pending result is never
                // delivered again as it would be in Unity IAP.
                if (paid)
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else
                    listener.OnPurchaseFailed(product, products.Contains(productId) ? PurchaseFailureReason.PaymentDeclined : PurchaseFailureReason.ProductUnavailable);
            }
        }
    }
}
