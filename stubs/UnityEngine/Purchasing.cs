// Stand-in for the Unity IAP plug-in (UnityEngine.Purchasing and .Security), a billing service that
// is not rebuilt. The store answers every purchase unpaid (OnPurchaseFailed); only a test's own
// call to UnityPurchasing.PayNextPurchaseForTest makes the next purchase go through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; internal set; }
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
        public Product[] all { get; internal set; }
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly List<KeyValuePair<string, string>> m_ids = new List<KeyValuePair<string, string>>();
        public void Add(string id, params string[] stores) { foreach (string s in stores) m_ids.Add(new KeyValuePair<string, string>(s, id)); }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return m_ids.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }
    public static class GooglePlay { public const string Name = "GooglePlay"; }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> m_products = new List<Product>();

        /// <summary>
        /// Both module arguments are ignored; unlike Unity, the builder only gathers the products.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        /// <summary>
        /// storeIDs is ignored and the title is set to the product id. Unity uses the per-store ids
        /// and takes the localized title from the store.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            m_products.Add(new Product
            {
                definition = new ProductDefinition { id = id, type = type },
                metadata = new ProductMetadata { localizedTitle = id },
                availableToPurchase = true,
            });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool s_payNext;

        /// <summary>Tests only: the next purchase is paid instead of refused.</summary>
        public static void PayNextPurchaseForTest() { s_payNext = true; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreController controller = new StoreController(listener, builder.m_products.ToArray());
            // Only OnInitialized is ever raised here. Unity calls OnInitializeFailed when the
            // store cannot be initialized.
            Engine.Defer(() => listener.OnInitialized(controller, controller));
        }

        class StoreController : IStoreController, IExtensionProvider
        {
            readonly IStoreListener m_listener;
            public ProductCollection products { get; }

            public StoreController(IStoreListener listener, Product[] all)
            {
                m_listener = listener;
                products = new ProductCollection { all = all };
            }

            public void InitiatePurchase(Product product)
            {
                bool paid = s_payNext;
                s_payNext = false;
                if (paid)
                {
                    product.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + Guid.NewGuid() + "\",\"Payload\":\"\"}";
                    Engine.Defer(() => m_listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product }));
                }
                else
                {
                    Engine.Defer(() => m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
                }
            }

            /// <summary>
            /// Empty body. In Unity this finishes a purchase that ProcessPurchase left Pending;
            /// here no pending purchase is tracked.
            /// </summary>
            public void ConfirmPendingPurchase(Product product) { }
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt { string productID { get; } }

    public class GooglePlayReceipt : IPurchaseReceipt { public string productID { get; internal set; } }

    public class AppleInAppPurchaseReceipt : IPurchaseReceipt { public string productID { get; internal set; } }

    public class IAPSecurityException : Exception { }

    public class CrossPlatformValidator
    {
        /// <summary>
        /// The keys and bundle id are ignored.
        /// </summary>
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

        /// <summary>Only receipts that this stand-in's store issued are valid.</summary>
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            if (unityIAPReceipt == null || !unityIAPReceipt.Contains("\"Store\":\"fake\"")) throw new IAPSecurityException();
            // The returned receipt has no product id, unlike Unity's validator, which reads it
            // from the store receipt.
            return new IPurchaseReceipt[] { new GooglePlayReceipt() };
        }
    }

    // The obfuscated store keys that Unity's editor generates per project; blank here.
    public static class GooglePlayTangle { public static byte[] Data() { return new byte[0]; } }
    public static class AppleTangle { public static byte[] Data() { return new byte[0]; } }
}
