/*
 * Wraps a native Android billing helper reached through Unity's Java bridge. Static methods
 * forward requests to it, and instance methods receive its string callbacks, split them on ';' and
 * raise the matching static events. One of the two initializers must run first on a device,
 * because it sets the Java class reference that every other native call uses and calls Create() on
 * the base manager. In the editor each static method returns early, giving false or null where a
 * value is expected. Callback fields are read by position, so their order must match what the
 * native side sends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRIBEVEL.Modules.IAPModule
{
	public class AndroidBillingBinding : AutoCreateManager<AndroidBillingBinding>
	{
		/// <summary>
		/// Assigned only in CommonInitialize on a device and null until then, so native calls made
		/// before initializing fail on a null reference.
		/// </summary>
		private static AndroidJavaObject AndroidBillingHelper;

		/// <summary>
		/// These events are raised only from the instance callbacks below, and each callback first
		/// checks that its event has subscribers.
		/// </summary>
		public static event Action<bool> OnProductsUpdateFinished;
		public static event Action<bool> OnPurchasesUpdateFinished;
		public static event Action<bool> OnBillingStarted;
		public static event Action<PurchaseInfo, PurchaseResult> OnPurchaseFinished;
		public static event Action<SubscriptionInfo> OnSubscriptionUpdated; 

		public static event Action<String, Boolean> OnConsumeFinished;
		public static event Action<String> OnCancelProduct;
		public static event Action<String> OnRefundProduct;

		public static void Initialize(string googleKey, IEnumerable<string> productList, IEnumerable<string> validatorSkuWhiteList)
		{
			// Unlike the Amazon variant, this passes the Google key, and the sequences are turned
			// into arrays before crossing into Java.
			CommonInitialize(productList, validatorSkuWhiteList, delegate(AndroidJavaObject unityActivity, bool debug)
			{
				AndroidBillingHelper.CallStatic("Init", unityActivity, googleKey, productList.ToArray(), validatorSkuWhiteList.ToArray(), debug);
			});
		}

		public static void InitializeForAmazon(IEnumerable<string> productList, IEnumerable<string> validatorSkuWhiteList)
		{
			CommonInitialize(productList, validatorSkuWhiteList, delegate(AndroidJavaObject unityActivity, bool debug)
			{
				AndroidBillingHelper.CallStatic("InitAmazon", unityActivity, productList.ToArray(), validatorSkuWhiteList.ToArray(), debug);
			});
		}

		/// <summary>
		/// Both initializers share this path and differ only in which native method the delegate
		/// calls and which arguments it passes.
		/// </summary>
		private static void CommonInitialize(IEnumerable<string> productList, IEnumerable<string> validatorSkuWhiteList, Action<AndroidJavaObject, bool> unityActivityAction)
		{
			if(Application.isEditor)
				return;
			AndroidBillingHelper = new AndroidJavaClass("com.bribevel.billing.AndroidBillingHelper");
			Create();
			// The using blocks release the Java references to the UnityPlayer class and the
			// current activity once the init call returns.
			using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				unityActivityAction(activity, Debug.isDebugBuild);
		}

		public static void SetPayload(IDictionary<string,object> payload)
		{
			if(Application.isEditor)
        return;
			// A null payload skips the native call entirely.
			if(payload != null)
				AndroidBillingHelper.CallStatic("SetCustomPayload", payload.HashMapFromDictionary());
		}

		public static void SetPlayerId(string playerId)
		{
			if(Application.isEditor)
        return;
			// Null or empty ids are ignored rather than sent.
			if(!string.IsNullOrEmpty(playerId))
				AndroidBillingHelper.CallStatic("SetCustomPlayerId", playerId);
		}

		public static void MarkAsPayingUser()
		{
			if(Application.isEditor)
        return;
			AndroidBillingHelper.CallStatic("MarkPayingUser");
		}

		public static bool IsBillingIsAvailable()
		{
			if(Application.isEditor)
        return false;
			return AndroidBillingHelper.CallStatic<bool>("IsAvailable");
		}

		public static bool IsPayingUser()
		{
			if(Application.isEditor)
        return false;
			return AndroidBillingHelper.CallStatic<bool>("IsPayingUser");
		}

		public static void BuyProduct(string productId, string placement, IDictionary<string, string> customAnalyticsParameters)
		{
			if(Application.isEditor)
        return;
			using (AndroidJavaClass unityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject currentActivity = unityActivity.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// Stays null when no parameters are given, so the native side then receives
					// null for the map.
					AndroidJavaObject customAnalyticsParametersJava = null;
					if (customAnalyticsParameters != null)
					{
						// Values are boxed to object so the map has the same string-to-object
						// shape that SetPayload hands to HashMapFromDictionary.
						customAnalyticsParametersJava = customAnalyticsParameters.ToDictionary(pair => pair.Key, pair => (object)pair.Value).HashMapFromDictionary();
					}
					AndroidBillingHelper.CallStatic("BuyProduct", currentActivity, productId, placement, customAnalyticsParametersJava);
				}
			}
		}

		public static void ConsumeProduct(string productId)
		{
			if(Application.isEditor)
        return;
			AndroidBillingHelper.CallStatic("Consume", productId);
		}

		public static void BuySubscription(string productId, string placement, string[] subscriptionIdsToReplace, IDictionary<string, string> customAnalyticsParameters)
		{
			if(Application.isEditor)
        return;
			using (AndroidJavaClass unityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject currentActivity = unityActivity.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					AndroidJavaObject customAnalyticsParametersJava = null;
					if (customAnalyticsParameters != null)
					{
						customAnalyticsParametersJava = customAnalyticsParameters.ToDictionary(pair => pair.Key, pair => (object)pair.Value).HashMapFromDictionary();
					}
					// The ids to replace go last, after the analytics map, and this argument order
					// must match the native method.
					AndroidBillingHelper.CallStatic("BuySubscription", currentActivity, productId, placement, customAnalyticsParametersJava, subscriptionIdsToReplace);
				}
			}
		}

		public static void ResetSubscriptionExpirations()
		{
			if(Application.isEditor)
        return;
			AndroidBillingHelper.CallStatic("ResetSubscriptionExpirations");
		}

		public static void UpdatePurchases()
		{
			if(Application.isEditor)
        return;
			AndroidBillingHelper.CallStatic("UpdatePurchases");
		}

		/// <summary>
		/// ProductId - the SKU
		/// </summary>
		/// <returns>The product.</returns>
		/// <param name="productId">SKU name.</param>
		public static ProductInfo GetProduct(string productId)
		{
			// Parses "name;sku;price". For example, "Coins;coins_100;0.99" gives Name "Coins", Sku
			// "coins_100" and Price "0.99". Fewer than three fields logs a warning and returns
			// null, and any extra fields are ignored.
			string productString = null;
			if(!Application.isEditor)
				productString = AndroidBillingHelper.CallStatic<string>("GetProduct", productId);
			if(string.IsNullOrEmpty(productString))
				return null;
			string[] productStringParts = productString.Split(';');
			if(productStringParts.Count() < 3)
			{
				Debug.LogWarning("IAP: missing parameters coming from native android");
				return null;
			}

			ProductInfo productInfo = new ProductInfo();
			productInfo.Name = productStringParts[0];
			productInfo.Sku = productStringParts[1];
			productInfo.Price = productStringParts[2];

			return productInfo;
		}

		public static PurchaseInfo GetPurchase(string productId)
		{
			string purchasesString = null;
			if(Application.isEditor)
        return null;
			purchasesString = AndroidBillingHelper.CallStatic<string>("GetPurchase", productId);
			if(string.IsNullOrEmpty(purchasesString))
				return null;
			// Expects at least three fields in the order sku, orderId, token, with subscription
			// data left at its defaults.
			string[] purchaseStringParts = purchasesString.Split(';');

			var purchaseInfo = new PurchaseInfo();
			purchaseInfo.Sku = purchaseStringParts[0];
			purchaseInfo.OrderId = purchaseStringParts[1];
			purchaseInfo.Token = purchaseStringParts[2];
			return purchaseInfo;
		}

		public static void UpdateProducts()
		{
			if(Application.isEditor)
        return;
			AndroidBillingHelper.CallStatic("UpdateProducts");
		}

		public void onProductsUpdateFinished(string successString)
		{
			// Boolean.Parse accepts "true" or "false" in any case and throws FormatException on
			// anything else.
			var success = Boolean.Parse(successString);

			if (OnProductsUpdateFinished != null)
				OnProductsUpdateFinished(success);
		}

		public void onPurchasesUpdateFinished(string successString)
		{
			var success = Boolean.Parse(successString);

			if(OnPurchasesUpdateFinished != null)
				OnPurchasesUpdateFinished(success);
		}

		public void onBillingStarted(string successString)
		{
			var success = Boolean.Parse(successString);

			if(OnBillingStarted != null)
				OnBillingStarted(success);
		}

		/// <summary>
		/// Expects six fields: sku, orderId, token, isSubscription, expiration in milliseconds and
		/// result. Nothing is parsed when there are no listeners.
		/// </summary>
		public void onPurchaseFinished(string purchaseString)
		{
			if(OnPurchaseFinished == null)
				return;
			string[] purchaseStringParts = purchaseString.Split(';');
			var purchaseInfo = new PurchaseInfo();
			purchaseInfo.Sku = purchaseStringParts[0];
			purchaseInfo.OrderId = purchaseStringParts[1];
			purchaseInfo.Token = purchaseStringParts[2];
			purchaseInfo.IsSubscription = Boolean.Parse(purchaseStringParts[3]);
			purchaseInfo.SubscriptionExpiration = DateFromEpochString(purchaseStringParts[4]);

			// The result is matched to an enum name ignoring case, so "user_canceled" becomes
			// USER_CANCELED. An unknown name throws.
			var result = (PurchaseResult)Enum.Parse(typeof(PurchaseResult), purchaseStringParts[5], true);

			OnPurchaseFinished(purchaseInfo, result);
		}

		public void onConsumeFinished(string consumeString)
		{
			if (OnConsumeFinished != null)
			{
				// Expects "productId;success", for example "coins_100;true".
				string[] purchaseStringParts = consumeString.Split(';');
				String productId = purchaseStringParts[0];
				var success = Boolean.Parse(purchaseStringParts[1]);

				OnConsumeFinished(productId, success);
			}
		}

		public void onCancelProduct(string productId)
		{
			if (OnCancelProduct != null)
			{
				OnCancelProduct(productId);
			}
		}

		public void onRefundProduct(string productId)
		{
			if (OnRefundProduct != null)
			{
				OnRefundProduct(productId);
			}
		}

		public void onSubscriptionExpirationUpdated(string subscriptionExpirationUpdatedString)
		{
			// An empty string or a missing listener returns before any parsing.
			if(string.IsNullOrEmpty(subscriptionExpirationUpdatedString))
				return;

			if(OnSubscriptionUpdated == null)
				return;

			// Expects four fields: sku, orderId, token and expiration in milliseconds.
			string[] expirationSplit = subscriptionExpirationUpdatedString.Split(';');
			var subscriptionInfo = new SubscriptionInfo();
			subscriptionInfo.Sku = expirationSplit[0];
			subscriptionInfo.OrderId = expirationSplit[1];
			subscriptionInfo.Token = expirationSplit[2];
			subscriptionInfo.Expiration = DateFromEpochString(expirationSplit[3]);

			OnSubscriptionUpdated(subscriptionInfo);
		}

		/// <summary>
		/// Converts a millisecond epoch string to a DateTime. Integer division drops the sub-second
		/// part, so "1700000000500" becomes 1700000000 seconds for FromEpoch. Input that cannot be
		/// parsed logs an error and yields DateTime.MinValue instead of throwing.
		/// </summary>
		private DateTime DateFromEpochString(string epochString)
		{
			long expirationTime;
			if(!long.TryParse(epochString, out expirationTime))
			{
				Debug.LogError("IAP: Couldn't parse to new subscription expiration date to float!");
				return DateTime.MinValue;
			}

			return DateTimeExtensions.FromEpoch(expirationTime / 1000);
		}

		/// <summary>
		/// Native errors are only logged, and no event is raised for them.
		/// </summary>
		public void onException(string error)
		{
			Debug.LogError("IAP: " + error);
		}

		/// <summary>
		/// Filled by GetPurchase (first three fields only) or by onPurchaseFinished (all fields).
		/// </summary>
		public class PurchaseInfo
		{
			public string Sku;
			public string OrderId;
			public string Token;
			public bool IsSubscription;
			/// <summary>
			/// Holds DateTime.MinValue when the native expiration could not be parsed.
			/// </summary>
			public DateTime SubscriptionExpiration;
		}

		public class SubscriptionInfo
		{
			public string Sku;
			public string OrderId;
			public string Token;
			public DateTime Expiration;
		}

		public class ProductInfo
		{
			public string Name;
			/// <summary>
			/// Kept exactly as the native string, with no numeric conversion.
			/// </summary>
			public string Price;
			public string Sku;
		}

		/// <summary>
		/// Member names are matched case-insensitively against the native result field, so renaming
		/// a member breaks parsing of that result.
		/// </summary>
		public enum PurchaseResult
		{
			SUCCESS,
			SKU_INVALID,
			FAILED,
			PRODUCT_ALREADY_OWNED,
			RECEIPT_INVALID,
			USER_CANCELED
		}
	}
}
