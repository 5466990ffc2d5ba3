// Stand-in for the Java billing helper (com.bribevel.billing.AndroidBillingHelper) and its store, reached through
// the JNI stand-in. The store's catalogue is Store.json beside the program (sku -> name and price), read
// when billing starts; it never takes payment: buying a sku it sells fails, any other is invalid. Answers
// go synchronously to the receiver object by SendMessage, as UnitySendMessage does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using java.util;
using UnityEngine;

namespace com.bribevel.billing
{
    public static class AndroidBillingHelper
    {
        private const string ReceiverName = "BRIBEVEL.Modules.IAPModule.AndroidBillingBinding";
        private const string CatalogueFile = "Store.json";

        /// <summary>
        /// Sku to "name;sku;price", for the skus the store sells.
        /// </summary>
        private static Dictionary<string, string> _catalogue = new Dictionary<string, string>();
        private static string[] _products = new string[0];

        private static bool _initialized;
        private static bool _payingUser;
        private static string _playerId;
        private static HashMap _payload;

        static AndroidBillingHelper()
        {
            Engine.Booting += () =>
            {
                _initialized = false;
                _payingUser = false;
                _playerId = null;
                _payload = null;
                _catalogue = new Dictionary<string, string>();
                _products = new string[0];
            };
        }

        public static void Init(object activity, string googleKey, string[] products, string[] skuWhiteList, bool debug)
        {
            Start("Google Play", products);
        }

        public static void InitAmazon(object activity, string[] products, string[] skuWhiteList, bool debug)
        {
            Start("Amazon", products);
        }

        public static void SetCustomPayload(HashMap payload)
        {
            _payload = payload;
        }

        public static void SetCustomPlayerId(string playerId)
        {
            _playerId = playerId;
        }

        public static void MarkPayingUser()
        {
            _payingUser = true;
        }

        public static bool IsAvailable()
        {
            return _initialized;
        }

        public static bool IsPayingUser()
        {
            return _payingUser;
        }

        public static void BuyProduct(object activity, string sku, string placement, HashMap customParameters)
        {
            Purchase(sku, placement, false);
        }

        public static void BuySubscription(object activity, string sku, string placement, HashMap customParameters,
            string[] toReplace)
        {
            Purchase(sku, placement, true);
        }

        public static void Consume(string sku)
        {
            // Nothing was bought, so there is nothing to consume.
            Answer("onConsumeFinished", sku + ";false");
        }

        /// <summary>
        /// No subscription was ever bought: there is no expiration to reset.
        /// </summary>
        public static void ResetSubscriptionExpirations()
        {
        }

        public static void UpdateProducts()
        {
            Answer("onProductsUpdateFinished", "true");
        }

        public static void UpdatePurchases()
        {
            Answer("onPurchasesUpdateFinished", "true");
        }

        /// <summary>
        /// A product given at Init that the catalogue lists, as "name;sku;price"; else null.
        /// </summary>
        public static string GetProduct(string sku)
        {
            string product;
            return Array.IndexOf(_products, sku) >= 0 && _catalogue.TryGetValue(sku, out product) ? product : null;
        }

        /// <summary>
        /// Nothing is ever bought: no purchase is found.
        /// </summary>
        public static string GetPurchase(string sku)
        {
            return null;
        }

        private static void Start(string store, string[] products)
        {
            _initialized = true;
            _products = products ?? new string[0];
            _catalogue = ReadCatalogue();
            Debug.Log("Billing: " + store + " started with " + (products == null ? 0 : products.Length) + " products");
            Answer("onBillingStarted", "true");
        }

        private static Dictionary<string, string> ReadCatalogue()
        {
            var catalogue = new Dictionary<string, string>();
            string path = Path.Combine(AppContext.BaseDirectory, CatalogueFile);
            if (File.Exists(path))
            {
                using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    foreach (JsonProperty item in document.RootElement.EnumerateObject())
                        catalogue[item.Name] = item.Value.GetProperty("name").GetString() + ";" + item.Name + ";"
                            + item.Value.GetProperty("price").GetString();
                }
            }
            return catalogue;
        }

        private static void Purchase(string sku, string placement, bool isSubscription)
        {
            bool sold = _catalogue.ContainsKey(sku);
            Debug.Log("Billing: " + (isSubscription ? "subscription " : "product ") + sku + " at " + placement
                + " for player " + _playerId + " (payload entries: " + (_payload == null ? 0 : _payload.size())
                + "): " + (sold ? "not paid" : "not sold"));
            // sku;orderId;token;isSubscription;expirationMillis;result
            Answer("onPurchaseFinished", sku + ";;;" + (isSubscription ? "true" : "false") + ";0;"
                + (sold ? "FAILED" : "SKU_INVALID"));
        }

        private static void Answer(string method, string text)
        {
            GameObject receiver = GameObject.Find(ReceiverName);
            if (receiver == null)
            {
                Debug.LogWarning("Billing: no receiver object " + ReceiverName + " for " + method);
                return;
            }

            receiver.SendMessage(method, text);
        }
    }
}
