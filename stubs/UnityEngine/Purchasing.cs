// Stand-in for Unity IAP and the app stores (UnityEngine.Purchasing, .Security): a store that pays and issues receipts only when a test says so.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable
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

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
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
        internal readonly List<string> ids = new List<string>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (!ids.Contains(id))
            {
                ids.Add(id);
            }
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
        public decimal localizedPrice { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public static class UnityPurchasing
    {
        // The store answers on the next frame.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<string> ids = new List<string>(builder.ids);
            Engine.NextFrame(() =>
            {
                if (ids.Count == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                    return;
                }
                StandInStore.Controller controller = new StandInStore.Controller(listener, ids);
                listener.OnInitialized(controller, controller);
            });
        }
    }

    // Host side of the stand-in store. Every purchase is answered unpaid unless a test sets pays.
    public static class StandInStore
    {
        public static bool pays;
        // USD prices the store lists by product id; a product not listed shows no price.
        public static Dictionary<string, decimal> prices;
        internal static Dictionary<string, PurchaseReceipt> issued;

        static StandInStore()
        {
            Clear();
            Engine.Resetting += Clear;
        }

        static void Clear()
        {
            pays = false;
            prices = new Dictionary<string, decimal>();
            issued = new Dictionary<string, PurchaseReceipt>();
        }

        static string Issue(string productId)
        {
            string transactionId = "T" + (issued.Count + 1);
            string receipt = "{\"Store\":\"StandInStore\",\"TransactionID\":\"" + transactionId + "\",\"Payload\":\"" + productId + "\"}";
            issued[receipt] = new PurchaseReceipt(productId, transactionId, DateTime.Now, Application.identifier);
            return receipt;
        }

        internal class Controller : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; private set; }

            public Controller(IStoreListener listener, List<string> ids)
            {
                this.listener = listener;
                products = new ProductCollection();
                foreach (string id in ids)
                {
                    ProductMetadata metadata = new ProductMetadata { localizedPriceString = string.Empty, isoCurrencyCode = string.Empty };
                    decimal price;
                    if (prices.TryGetValue(id, out price))
                    {
                        metadata.localizedPrice = price;
                        metadata.localizedPriceString = "$" + price.ToString("0.00", CultureInfo.InvariantCulture);
                        metadata.isoCurrencyCode = "USD";
                    }
                    products.all.Add(new Product
                    {
                        definition = new ProductDefinition { id = id, storeSpecificId = id },
                        metadata = metadata,
                        availableToPurchase = true
                    });
                }
            }

            // The purchase dialog answers on the next frame: paid only when the test said so.
            public void InitiatePurchase(Product product)
            {
                bool paid = pays;
                Engine.NextFrame(() =>
                {
                    if (!paid)
                    {
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                        return;
                    }
                    product.receipt = Issue(product.definition.id);
                    // The ProcessPurchase result is ignored here, whereas in Unity IAP a Pending
                    // result keeps the transaction open and it is delivered again later.
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                });
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T ? (T)(object)this : default(T);
            }

            // Consumables are never restored.
            public void RestoreTransactions(Action<bool> callback)
            {
                Engine.NextFrame(() => callback(true));
            }
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    class PurchaseReceipt : IPurchaseReceipt
    {
        public string productID { get; private set; }
        public DateTime purchaseDate { get; private set; }
        public string transactionID { get; private set; }
        public readonly string bundleId;

        public PurchaseReceipt(string productID, string transactionID, DateTime purchaseDate, string bundleId)
        {
            this.productID = productID;
            this.transactionID = transactionID;
            this.purchaseDate = purchaseDate;
            this.bundleId = bundleId;
        }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    public class CrossPlatformValidator
    {
        readonly string appBundleId;

        /// <summary>
        /// Both keys are ignored and no store signature is checked, unlike Unity's validator, which
        /// verifies Google Play receipts with the public key and Apple receipts against the root
        /// certificate.
        /// </summary>
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            this.appBundleId = appBundleId;
        }

        // Accepts only a receipt the stand-in store issued for this app.
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            PurchaseReceipt receipt;
            if (unityIAPReceipt == null || !StandInStore.issued.TryGetValue(unityIAPReceipt, out receipt) || receipt.bundleId != appBundleId)
            {
                // Every rejection throws the base IAPSecurityException here, whereas Unity's
                // validator throws more specific subclasses, such as one for a bundle id that does
                // not match.
                throw new IAPSecurityException("Receipt not issued by the store");
            }
            return new IPurchaseReceipt[] { receipt };
        }
    }

    // Generated by the store tooling; the stand-in store signs nothing, so the keys are empty.
    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
