/*
 * Connects the game to Unity IAP as a store listener attached to a Scene. Awake publishes the
 * static Instance, registers the consumable products and starts asynchronous store initialization,
 * whose callbacks keep the controller used by later purchases. PurchaseButtonClick first replays
 * any receipt saved in PlayerPrefs; otherwise it starts a purchase and sets m_PurchaseInProgress.
 * ProcessPurchase, the failure callbacks and OnDeferred clear that flag and publish
 * RefreshPurchaseInProgress to the UI. A successful purchase grants items from the shop config
 * table, saves its ids to PlayerPrefs and verifies the order through Google's OAuth and Android
 * Publisher endpoints.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace ET
{
    [EnableMethod]
    [ComponentOf(typeof(Scene))]
    public class IAPComponent : Entity, IAwake, UnityEngine.Purchasing.IDetailedStoreListener
    {
        /// <summary>
        /// Set in Awake and cleared in Dispose, so it is null before the component wakes and after
        /// it is disposed.
        /// </summary>
        public static IAPComponent Instance { get; private set; }
        /// <summary>
        /// Stays null until OnInitialized runs, and PurchaseButtonClick refuses to buy while it is
        /// null.
        /// </summary>
        public UnityEngine.Purchasing.IStoreController controller;
        UnityEngine.Purchasing.IExtensionProvider extensions;

        /// <summary>
        /// Set by coInitiatePurchase and cleared by every purchase callback, so only one purchase
        /// can be started at a time.
        /// </summary>
        public bool m_PurchaseInProgress;

        public void Awake()
        {
            Instance = this;
            InitPurchase();
        }
        
        public override void Dispose()
        {
            // Guards against a second Dispose, which would otherwise clear an Instance that may
            // already belong to a newer component.
            if (this.IsDisposed)
            {
                return;
            }
            base.Dispose();
            m_PurchaseInProgress = false;
            controller = null;
            this.extensions = null;
            Instance = null;
        }

        /// <summary>
        /// 初始化购买
        /// </summary>
        public void InitPurchase()
        {
            var builder = UnityEngine.Purchasing.ConfigurationBuilder.Instance(UnityEngine.Purchasing.StandardPurchasingModule.Instance());
            string storeName = UnityEngine.Purchasing.AppleAppStore.Name;
            storeName = UnityEngine.Purchasing.GooglePlay.Name;
            string bundleID = UnityEngine.Application.identifier;
            builder.AddProduct("shopid_20001", UnityEngine.Purchasing.ProductType.Consumable, new UnityEngine.Purchasing.IDs() {{ "com.sylatec.bj299", storeName }});
            builder.AddProduct("shopid_20002", UnityEngine.Purchasing.ProductType.Consumable, new UnityEngine.Purchasing.IDs() {{ "com.sylatec.bj599", storeName }});
            builder.AddProduct("shopid_20003", UnityEngine.Purchasing.ProductType.Consumable, new UnityEngine.Purchasing.IDs() {{ "com.sylatec.bj999", storeName }});
            builder.AddProduct("shopid_20004", UnityEngine.Purchasing.ProductType.Consumable, new UnityEngine.Purchasing.IDs() {{ "com.sylatec.bj1999", storeName }});
            builder.AddProduct("shopid_20005", UnityEngine.Purchasing.ProductType.Consumable, new UnityEngine.Purchasing.IDs() {{ "com.sylatec.bj5999", storeName }});
            builder.AddProduct("shopid_20006", UnityEngine.Purchasing.ProductType.Consumable, new UnityEngine.Purchasing.IDs() {{ "com.sylatec.bj9999", storeName }});
            
            builder.AddProduct("shopid_40001", UnityEngine.Purchasing.ProductType.Consumable, new UnityEngine.Purchasing.IDs() {{ "com.sylatec.bj099", storeName }});
            
            // Initialization is asynchronous: the result arrives later through OnInitialized or
            // one of the OnInitializeFailed overloads.
            UnityEngine.Purchasing.UnityPurchasing.Initialize(this, builder);
        }
        
        public void OnInitialized(UnityEngine.Purchasing.IStoreController controller, UnityEngine.Purchasing.IExtensionProvider extensions)
        {
            this.controller = controller;
            this.extensions = extensions;
            UnityEngine.Debug.Log("UnityPurchasing OnInitialized!");
            // Logs title, price, description and currency for every product the store returned,
            // which shows whether the store IDs above matched.
            foreach (var item in controller.products.all)
            {
                UnityEngine.Debug.Log(item.metadata.localizedTitle + "|" + item.metadata.localizedPriceString + "|" + item.metadata.localizedDescription + "|" + item.metadata.isoCurrencyCode);
            }
        }

        public void OnInitializeFailed(UnityEngine.Purchasing.InitializationFailureReason error)
        {
            UnityEngine.Debug.Log("UnityPurchasing OnInitializeFailed!");
            switch (error)
            {
                case UnityEngine.Purchasing.InitializationFailureReason.AppNotKnown:
                {
                    UnityEngine.Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                    break;
                }
                case UnityEngine.Purchasing.InitializationFailureReason.PurchasingUnavailable:
                {
                    // Ask the user if billing is disabled in device settings.
                    UnityEngine.Debug.Log("Billing disabled!");
                    break;
                }
                case UnityEngine.Purchasing.InitializationFailureReason.NoProductsAvailable:
                {
                    // Developer configuration error; check product metadata.
                    UnityEngine.Debug.Log("No products available for purchase!");
                    break;
                }
            }
        }
        
        /// <summary>
        /// This overload logs only a generic error and ignores both the reason and the message.
        /// </summary>
        public void OnInitializeFailed(UnityEngine.Purchasing.InitializationFailureReason error, string message)
        {
            Log.Error("UnityPurchasing OnInitializeFailed" );
        }
        
        public void OnPurchaseFailed(UnityEngine.Purchasing.Product item, UnityEngine.Purchasing.PurchaseFailureReason failureReason)
        {
            UnityEngine.Debug.Log("OnPurchaseFailed PurchaseFailureReason: " + item.definition.id);
            UnityEngine.Debug.Log(failureReason.ToString());
            m_PurchaseInProgress = false;
            // Publishing on the domain scene lets UI listeners re-enable purchase controls after a
            // failure.
            EventSystem.Instance.Publish(SceneHelper.DomainScene(this),new UIEvent.RefreshPurchaseInProgress() { purchaseInProgress = this.m_PurchaseInProgress });
        }

        public void OnPurchaseFailed(UnityEngine.Purchasing.Product item, UnityEngine.Purchasing.Extension.PurchaseFailureDescription failureDescription)
        {
            UnityEngine.Debug.Log("OnPurchaseFailed PurchaseFailureDescription: " + item.definition.id);
            UnityEngine.Debug.Log($"{failureDescription.message}");
            m_PurchaseInProgress = false;
            EventSystem.Instance.Publish(SceneHelper.DomainScene(this),new UIEvent.RefreshPurchaseInProgress() { purchaseInProgress = this.m_PurchaseInProgress });
        }
        
        public UnityEngine.Purchasing.PurchaseProcessingResult ProcessPurchase(UnityEngine.Purchasing.PurchaseEventArgs args)
        {
            Log.Debug("Purchase OK: " + args.purchasedProduct.definition.id);
            Log.Debug("Receipt: " + args.purchasedProduct.receipt);
            
            // Rewards and verification only happen on iOS, tvOS, Android and macOS players; on any
            // other platform the purchase is only logged and then completed.
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ||
                UnityEngine.Application.platform == UnityEngine.RuntimePlatform.tvOS ||
                UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android ||
                UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer)
            {
                // Turns the product definition id into the config key, for example "shopid_20003"
                // becomes 20003; int.Parse throws on an id without a numeric suffix.
                int productId = int.Parse(args.purchasedProduct.definition.id.Replace($"shopid_", ""));
                global::DataMgr.tables.TbShopConfig.DataMap.TryGetValue(productId, out var cfg);
                if (cfg != null)
                {
                    // Type 1 grants product_num coins, type 3 grants product_num plus product_dice
                    // through ShopBuyFirst, and any other type grants nothing here.
                    if (cfg.product_type == 1)
                    {
                        UserDataSystem.ShopBuyCoin(UserData.Instance, cfg.product_num);
                    }
                    else if (cfg.product_type == 3)
                    {
                        UserDataSystem.ShopBuyFirst(UserData.Instance, cfg.product_num,cfg.product_dice);
                    }
                }
                string transactionId = args.purchasedProduct.transactionID;
                UnityEngine.PlayerPrefs.SetString("PurchaseTransactionId", transactionId);
                UnityEngine.PlayerPrefs.SetString("PurchaseReceipt", args.purchasedProduct.receipt);

                // The stored PurchaseTransactionId is overwritten with the config's productId, and
                // this value is what the verification request uses as the product id in its URL.
                transactionId = cfg.productId;
                UnityEngine.PlayerPrefs.SetString("PurchaseTransactionId", transactionId);
                Log.Debug("transactionId: " + transactionId);
                string receipt =
                    args.purchasedProduct.receipt;
                // Fire-and-forget: ProcessPurchase does not wait for verification before
                // returning.
                SendProcessPurchase(transactionId,receipt).Coroutine();
            }

            m_PurchaseInProgress = false;
            EventSystem.Instance.Publish(SceneHelper.DomainScene(this),
                new UIEvent.RefreshPurchaseInProgress() { purchaseInProgress = this.m_PurchaseInProgress });
            // Complete tells Unity IAP that the transaction is finished, so the store will not
            // deliver it again; the PlayerPrefs copy is the only record kept for a resend.
            return UnityEngine.Purchasing.PurchaseProcessingResult.Complete;
        }

        public void PurchaseButtonClick(string productID)
        {
            // The checks run in order: a busy flag, then initialization, then a product lookup;
            // each one only logs and returns.
            if (m_PurchaseInProgress)
            {
                UnityEngine.Debug.LogError("Please wait, purchase in progress");
                return;
            }

            if (controller == null)
            {
                UnityEngine.Debug.LogError("Purchasing is not initialized");
                return;
            }

            if (controller.products.WithID(productID) == null)
            {
                UnityEngine.Debug.LogError("No product has id " + productID);
                return;
            }

            //先发补发请求
            bool didReceipt = ResendPurchaseTransactionReceipt();

            if (!didReceipt)
            {
                //不需要补发，发起新的支付
                UnityEngine.Purchasing.Product product = controller.products.WithID(productID);
                // Products the store marks as not available to purchase are skipped silently.
                if (product != null && product.availableToPurchase)
                {
                    coInitiatePurchase(product).Coroutine();
                }
            }
            else
            {
                UnityEngine.Debug.LogError("ResendPurchaseTransactionReceipt");
            }
        }

        async ETTask coInitiatePurchase(UnityEngine.Purchasing.Product product)
        {
            // The flag is raised and published before InitiatePurchase, so the UI is already
            // locked when the store's own purchase dialog appears.
            this.m_PurchaseInProgress = true;
            EventSystem.Instance.Publish(SceneHelper.DomainScene(this),new UIEvent.RefreshPurchaseInProgress() { purchaseInProgress = this.m_PurchaseInProgress });
            controller.InitiatePurchase(product);
            await ETTask.CompletedTask;
        }

        public bool ResendPurchaseTransactionReceipt()
        {
            // An empty default means "nothing pending", which is why only a non-empty id triggers
            // a resend.
            string transactionId = UnityEngine.PlayerPrefs.GetString("PurchaseTransactionId", "");

            if (transactionId.Length > 0)
            {
                string receipt = UnityEngine.PlayerPrefs.GetString("PurchaseReceipt");
                SendProcessPurchase(transactionId, receipt).Coroutine();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Clears the busy flag the same way the failure callbacks do, so a deferred purchase does
        /// not leave the UI locked.
        /// </summary>
        void OnDeferred(UnityEngine.Purchasing.Product item)
        {
            UnityEngine.Debug.Log("Purchase deferred: " + item.definition.id);
            this.m_PurchaseInProgress = false;
            
            EventSystem.Instance.Publish(SceneHelper.DomainScene(this),new UIEvent.RefreshPurchaseInProgress() { purchaseInProgress = this.m_PurchaseInProgress });
        }

        /// <summary>
        /// 支付到发送订单号到服务器验证订单
        /// </summary>
        /// <param name="transactionId"></param>
        /// <param name="receipt"></param>
        async ETTask SendProcessPurchase(string transactionId, string receipt)
        {
            try
            {
                // The pending id is cleared before verification, so a resend happens at most once
                // per stored id, whether or not verification succeeds.
                if (UnityEngine.PlayerPrefs.GetString("PurchaseTransactionId") == transactionId)
                {
                    UnityEngine.PlayerPrefs.SetString("PurchaseTransactionId", "");
                }

                UnityEngine.Debug.Log("模拟纵艺验证Google：transactionId：" + transactionId);
                await coSimulationVerifyGoogleOrder(transactionId, receipt);
            }
            catch (Exception e)
            {
                // Exceptions from receipt parsing or the web requests are logged here and never
                // reach the fire-and-forget callers.
                Log.Error(e);
            }
            await ETTask.CompletedTask;
        }
        
        string GetPurchaseTokenGoogle(string receipt)
        {
            // The unified receipt is JSON whose "Payload" string holds Google's JSON, whose "json"
            // string in turn holds the purchase data; each layer is parsed in order, and a missing
            // key throws.
            var receiptInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string,object>>(receipt);
            string str = (string)receiptInfo["Payload"];
            var strRes = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(str);
            string str1 = (string)strRes["json"];
            var strRes1 = Newtonsoft.Json.JsonConvert.DeserializeObject<GooglePlayReceipt>(str1);
            return strRes1.purchaseToken;
        }

        async ETTask coSimulationVerifyGoogleOrder(string transactionId, string receipt)
        {
            var form2 = new UnityEngine.WWWForm();
            // These fields form an OAuth refresh_token grant, which exchanges a long-lived refresh
            // token for a short-lived access token.
            form2.AddField("grant_type", "refresh_token");
            form2.AddField("client_id", "YOUR_GOOGLE_CLIENT_ID");
            form2.AddField("client_secret", "YOUR_GOOGLE_CLIENT_SECRET");
            form2.AddField("refresh_token", "YOUR_GOOGLE_REFRESH_TOKEN");
            {
                string access_token = "";
                UnityEngine.Debug.Log("模拟纵艺验证Google,订单发送");
                UnityEngine.Networking.UnityWebRequest UnityWebRequest2 = UnityEngine.Networking.UnityWebRequest.Post("https://accounts.google.com/o/oauth2/token", form2);
                UnityWebRequest2.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
                await UnityWebRequest2.SendWebRequest();
                // On a protocol error access_token stays empty, and the product query below is
                // still sent with that empty token.
                if (UnityWebRequest2.result == UnityEngine.Networking.UnityWebRequest.Result.ProtocolError)
                {
                    UnityEngine.Debug.LogError("模拟纵艺验证Google订单错误：" + UnityWebRequest2.error);
                }
                else
                {
                    string rets = UnityWebRequest2.downloadHandler.text;
                    UnityEngine.Debug.Log("模拟纵艺验证Google,订单获取access_token");
                    // JsonUtility fills VerifyGGPay by field name, so only access_token is used
                    // from the response.
                    VerifyGGPay verifyGGPay = UnityEngine.JsonUtility.FromJson<VerifyGGPay>(rets);
                    if (verifyGGPay != null)
                    {
                        access_token = verifyGGPay.access_token;
                    }
                }

                string purchaseTokenGoogle = GetPurchaseTokenGoogle(receipt);
                string bundleID = UnityEngine.Application.identifier;
                // The URL is built from the app bundle id, the id passed in as transactionId (a
                // config productId when it comes from ProcessPurchase) and the purchase token
                // parsed from the receipt.
                UnityEngine.Networking.UnityWebRequest UnityWebRequest = UnityEngine.Networking.UnityWebRequest.Get("https://androidpublisher.googleapis.com/androidpublisher/v3/applications/" + bundleID + "/purchases/products/" + transactionId + "/tokens/" + purchaseTokenGoogle + "?access_token=" + access_token);
                // Only the part before '?' is logged, which keeps the access token out of the log.
                UnityEngine.Debug.Log("模拟纵艺验证Google,验证订单：" + UnityWebRequest.url.Split('?')[0]);
                await UnityWebRequest.SendWebRequest();
                if (UnityWebRequest.result == UnityEngine.Networking.UnityWebRequest.Result.ProtocolError)
                {
                    UnityEngine.Debug.Log(UnityWebRequest.error);
                }
                else
                {
                    // The query result is only logged; nothing in this method grants or revokes
                    // items based on it.
                    UnityEngine.Debug.Log("模拟纵艺验证Google,订单查询：" + UnityWebRequest.downloadHandler.text);
                    byte[] data = UnityWebRequest.downloadHandler.data;
                }
            }
        }
    }
}
