/*
 * Store controller for iOS that works through Bridge and turns its callbacks into PurchasesServer
 * notifications and reward unlocks. Initialize registers every product listed by PurchasesServer,
 * subscribes three Bridge events and then loads the store. Purchases, price text and restores are
 * passed straight to Bridge. OnTransactionComplete acts on the state string: it unlocks rewards
 * for purchases and for restored non-consumables, and maps StoreKit error codes to the game's
 * error messages.
 */
using UnityEngine;
using System;

public class IOSPurchasesController : PurchasesControllerBase 
{
	public IOSPurchasesController() {}

	public override bool IsConnected()
	{
		return AlleTro.Bridge.IsStoreLoaded;
	}

	/// <summary>
	/// Products and handlers are registered before loadStore, so a completion raised by that call
	/// reaches the handlers. Each call adds another subscription to the transaction and restore
	/// events; only the init handler removes itself.
	/// </summary>
	public override void Initialize()
	{
		for (int i = 0; i < PurchasesServer.SINGLETON.InAppProductsInfo.Count; i++)
		{
			AlleTro.Bridge.addProduct(PurchasesServer.SINGLETON.InAppProductsInfo[i].ID);
		}

		AlleTro.Bridge.OnStoreKitInitComplete += OnStoreKitInitComplete;
		AlleTro.Bridge.OnTransactionComplete += OnTransactionComplete;
		AlleTro.Bridge.OnRestoreComplete += OnRestoreComplete;

		AlleTro.Bridge.SubscribeInAppPurchases();
		AlleTro.Bridge.loadStore();
	}

	public override void PurchaseProduct(string ProductID)
	{
		AlleTro.Bridge.buyProduct(ProductID);
	}

	public override string GetProductPrice(string ProductID)
	{
		return AlleTro.Bridge.getProductLocalizedPrice(ProductID);
	}

	public override float GetProductPriceFloat(string ProductID)
	{
		return 0.0f;
	}

	public override string GetProductCurrencySymbol(string ProductID)
	{
		return string.Empty;
	}

	public override void RestorePurchases()
	{
		AlleTro.Bridge.restorePurchases();
	}

	void OnStoreKitInitComplete(bool IsSucceeded)
	{
		// Unsubscribing first makes this handler run once per subscription. Failure is reported as
		// a connection error, and success needs no notice.
		AlleTro.Bridge.OnStoreKitInitComplete -= OnStoreKitInitComplete;

		if (!IsSucceeded)
		{
			PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.SYSTEM_CONNECTION_ERROR);
		}
	}

	void OnTransactionComplete(string state, string productIdentifier, string error, bool isSuccess)
	{
		switch (state)
		{
			case "Purchased":
				// The analytics name is the last dot-separated segment, so a.b.autotap gives
				// autotap; the level comes from the current pick.
				string[] parts = productIdentifier.Split('.');
				GoogleAnalyticsServer.SINGLETON.SendInAppRealMoneyevent(parts[parts.Length - 1], HUDManager.SINGLETON.GetPick().CurrentLevel.ToString(), GetProductPrice(productIdentifier));
				PurchasesServer.SINGLETON.NotifySuccess(Constants.InAppPurchasesInfo.PurchaseSuccessMsg.PRODUCT_PURCHASE_COMPLETE);
				PurchasesServer.SINGLETON.UnlockInAppProductReward(productIdentifier, false);
			break;
			case "Restored":
				// Restores pass true to the unlock and skip consumable products.
				if (!PurchasesServer.SINGLETON.IsConsumableProduct(productIdentifier))
				{
					PurchasesServer.SINGLETON.UnlockInAppProductReward(productIdentifier, true);
				}
			break;
			case "Deferred":
				PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.DEFERRED_PURCHASE_ERROR);
			break;
			case "Failed":
				// These four codes and any unlisted code all report an unknown error; only
				// not-allowed and cancelled payments get their own messages.
				if (error == "SKErrorUnknown" || error == "SKErrorClientInvalid" || error == "SKErrorPaymentInvalid" || error == "SKErrorStoreProductNotAvailable")
				{
					PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.UNKNOWN_ERROR);
				}
				else if (error == "SKErrorPaymentNotAllowed")
				{
					PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.BILLING_SYSTEM_UNAVALIABLE_ERROR);
				}
				else if (error == "SKErrorPaymentCancelled")
				{
					PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.USER_CANCELED_ERROR);
				}
				else
				{
					PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.UNKNOWN_ERROR);
				}
			break;
		}
	}

	void OnRestoreComplete(bool isSucceeded)
	{
		if (isSucceeded)
		{
			PurchasesServer.SINGLETON.NotifySuccess(Constants.InAppPurchasesInfo.PurchaseSuccessMsg.RESTORE_PRODUCTS_COMPLETE);
		}
		else
		{
			PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.RESTORE_PRODUCTS_ERROR);
		}
	}
}
