// Stands in for the developer's native store bridge AlleTro.Bridge (Google Play billing / StoreKit, and the URL opener).
// The store connects, knows every product the game adds (each at 0.99 USD) and answers at once through the static events.
// Billing stays in force: a purchase ends unpaid (failed, "user cancelled") and nothing is owned. Only a test's own call,
// MarkPaidForTest, pays for the next purchase of a product; that purchase then succeeds and the product is owned.
// Every call is reported on standard error.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace AlleTro
{
	public static class Bridge
	{
		private const long PRICE_MICROS = 990000;
		private const string CURRENCY = "USD";

		private static readonly List<string> _added = new List<string>();
		private static readonly Dictionary<string, GoogleProductTemplate> _products = new Dictionary<string, GoogleProductTemplate>();
		private static readonly HashSet<string> _owned = new HashSet<string>();
		private static readonly HashSet<string> _paid = new HashSet<string>();

		// Urls the game asked to open, in order.
		public static readonly List<string> OpenedUrls = new List<string>();

		public static event Action<bool> OnBillingConnected;
		public static event Action<bool> OnStoreKitInitComplete;
		public static event Action<bool> OnRetrieveProductFinished;
		public static event Action<bool> OnRestoreComplete;
		public static event Action<string, string, string, bool> OnTransactionComplete;   // state, product id, error, success
		public static event Action<bool, string, string> OnProductConsumed;              // success, product id, error

		public static bool IsConnected { get; private set; }
		public static bool IsStoreLoaded { get; private set; }

		public static void addProduct(string productId)
		{
			Report("addProduct(" + productId + ")");
			if (!_added.Contains(productId))
			{
				_added.Add(productId);
			}
		}

		public static void addEventListener(string nativeEvent)
		{
			Report("addEventListener(" + nativeEvent + ")");
		}

		public static void SubscribeInAppPurchases()
		{
			Report("SubscribeInAppPurchases");
		}

		// Connects to the store, which then knows the details of every product added so far.
		public static void loadStore()
		{
			Report("loadStore: connected, " + _added.Count + " products");
			IsConnected = true;
			IsStoreLoaded = true;
			foreach (string id in _added)
			{
				if (!_products.ContainsKey(id))
				{
					_products[id] = Describe(id);
				}
			}
			if (OnBillingConnected != null) OnBillingConnected(true);
			if (OnStoreKitInitComplete != null) OnStoreKitInitComplete(true);
		}

		public static void RetrieveProducDetails()
		{
			Report("RetrieveProducDetails: " + _products.Count + " products");
			if (OnRetrieveProductFinished != null) OnRetrieveProductFinished(IsConnected);
		}

		public static string getProductLocalizedPrice(string productId)
		{
			GoogleProductTemplate product;
			return _products.TryGetValue(productId, out product) ? product.LocalizedPrice : string.Empty;
		}

		public static ProductTemplate GetProductById(string productId)
		{
			GoogleProductTemplate product;
			return _products.TryGetValue(productId, out product) ? ProductTemplate.Cast(product) : null;
		}

		public static bool IsProductPurchased(string productId)
		{
			return _owned.Contains(productId);
		}

		public static void buyProduct(string productId)
		{
			if (!IsConnected)
			{
				Report("buyProduct(" + productId + "): not connected");
				Transaction("Failed", productId, "BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE", false);
			}
			else if (!_products.ContainsKey(productId))
			{
				Report("buyProduct(" + productId + "): unknown product");
				Transaction("Failed", productId, "BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE", false);
			}
			else if (_owned.Contains(productId))
			{
				Report("buyProduct(" + productId + "): already owned");
				Transaction("Failed", productId, "BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED", false);
			}
			else if (!_paid.Remove(productId))
			{
				Report("buyProduct(" + productId + "): not paid, purchase cancelled");
				Transaction("Failed", productId, "BILLING_RESPONSE_RESULT_USER_CANCELED", false);
			}
			else
			{
				Report("buyProduct(" + productId + "): paid (test), purchased");
				_owned.Add(productId);
				Transaction("Purchased", productId, string.Empty, true);
			}
		}

		public static void Consume(string productId)
		{
			bool owned = _owned.Remove(productId);
			Report("Consume(" + productId + "): " + (owned ? "consumed" : "not owned"));
			if (OnProductConsumed != null) OnProductConsumed(owned, productId, owned ? string.Empty : "BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED");
		}

		// Reports every owned product as restored, then the end of the restore.
		public static void restorePurchases()
		{
			Report("restorePurchases: " + _owned.Count + " owned");
			foreach (string id in new List<string>(_owned))
			{
				Transaction("Restored", id, string.Empty, true);
			}
			if (OnRestoreComplete != null) OnRestoreComplete(IsConnected);
		}

		public static void openUrl(string url)
		{
			OpenedUrls.Add(url);
			Report("openUrl: would open " + url);
		}

		// Test only: the store takes payment for the next purchase of productId.
		public static void MarkPaidForTest(string productId)
		{
			Report("MarkPaidForTest(" + productId + ")");
			_paid.Add(productId);
		}

		// Test only: a fresh store, as on a new device: no products, nothing owned or paid, no listeners, not connected.
		public static void ResetForTest()
		{
			Report("ResetForTest");
			_added.Clear();
			_products.Clear();
			_owned.Clear();
			_paid.Clear();
			OpenedUrls.Clear();
			RestartForTest();
		}

		// Test only: the store as a new process of the game finds it: no listeners, not connected; what is owned or paid stays.
		public static void RestartForTest()
		{
			IsConnected = false;
			IsStoreLoaded = false;
			OnBillingConnected = null;
			OnStoreKitInitComplete = null;
			OnRetrieveProductFinished = null;
			OnRestoreComplete = null;
			OnTransactionComplete = null;
			OnProductConsumed = null;
		}

		private static GoogleProductTemplate Describe(string productId)
		{
			string price = "$" + (PRICE_MICROS / 1000000m).ToString("0.00", CultureInfo.InvariantCulture);
			return new GoogleProductTemplate {
				SKU = productId,
				Title = productId.Substring(productId.LastIndexOf('.') + 1),
				Description = string.Empty,
				PriceAmountMicros = PRICE_MICROS,
				PriceCurrencyCode = CURRENCY,
				LocalizedPrice = price,
				OriginalJson = "{\"productId\":\"" + productId + "\",\"price\":\"" + price + "\",\"price_amount_micros\":" + PRICE_MICROS + ",\"price_currency_code\":\"" + CURRENCY + "\"}"
			};
		}

		private static void Transaction(string state, string productId, string error, bool isSuccess)
		{
			if (OnTransactionComplete != null) OnTransactionComplete(state, productId, error, isSuccess);
		}

		private static void Report(string text)
		{
			Console.Error.WriteLine("[Bridge] " + text);
		}
	}
}
