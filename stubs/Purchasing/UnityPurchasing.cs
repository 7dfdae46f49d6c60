// Stand-in for Unity IAP's UnityPurchasing (billing not available here): the store lists the builder's products; every purchase answers unpaid unless a test sets TestPurchasesPaid.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        // Test-only: when true, a purchase is paid and reaches ProcessPurchase with a Google Play shaped receipt.
        internal static bool TestPurchasesPaid;

        public static void Initialize(IDetailedStoreListener listener, ConfigurationBuilder builder)
        {
            var products = builder.products.ConvertAll(d => new Product(d));
            var controller = new StoreController(listener, new ProductCollection(products));
            // Initialization always succeeds a frame later with all the builder's products,
            // whereas Unity IAP asks the store first and may call OnInitializeFailed instead.
            NextFrame.Run(() => listener.OnInitialized(controller, new ExtensionProvider()));
        }

        class ExtensionProvider : IExtensionProvider
        {
        }

        class StoreController : IStoreController
        {
            readonly IDetailedStoreListener listener;

            public StoreController(IDetailedStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(Product product)
            {
                NextFrame.Run(() =>
                {
                    if (TestPurchasesPaid)
                    {
                        Pay(product);
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                    else
                        listener.OnPurchaseFailed(product, new Extension.PurchaseFailureDescription("Payment declined: no billing here"));
                });
            }

            // The receipt nests as Google Play's does: {Store, TransactionID, Payload: "{json: \"{purchase}\"}"}.
            static void Pay(Product product)
            {
                var transactionId = Guid.NewGuid().ToString("N");
                var purchase = JsonConvert.SerializeObject(new Dictionary<string, object>
                {
                    ["orderId"] = transactionId,
                    ["packageName"] = Application.identifier,
                    ["productId"] = product.definition.storeSpecificId,
                    ["purchaseTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                    ["purchaseState"] = 0,
                    ["purchaseToken"] = Guid.NewGuid().ToString("N"),
                });
                var payload = JsonConvert.SerializeObject(new Dictionary<string, object> { ["json"] = purchase });
                product.transactionID = transactionId;
                product.receipt = JsonConvert.SerializeObject(new Dictionary<string, object>
                {
                    ["Store"] = GooglePlay.Name,
                    ["TransactionID"] = transactionId,
                    ["Payload"] = payload,
                });
            }
        }
    }
}
