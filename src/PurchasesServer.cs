/*
 * Keeps the list of in-app product IDs with their consumable flags, and passes purchase and price
 * requests to a store controller after checking its connection. Reward state lives in an
 * InAppProductsRewards object, which HasBoughtInApp reads and the lock and unlock methods drive.
 * Outcomes reach other code through four private events, each with a register and unregister pair:
 * purchase start, purchase success, purchase error and restore result. NotifyError, NotifySuccess
 * and UnlockInAppProductReward turn outcomes into these events. Awake must build the controller
 * before Start initializes it, which Unity's call order gives.
 */
using System;
using System.Collections.Generic;


using Parse;
using UnityEngine;

public class PurchasesServer : MonoBehaviour
{

    private static PurchasesServer _instance = null;
    public List<InAppProductInfo> InAppProductsInfo = null;
    private PurchasesControllerBase _purchasesController = null;
    private InAppProductsRewards _inAppProductsRewards = null;

    public static PurchasesServer SINGLETON
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
            _instance = this;
        else
            DestroyObject(gameObject);

        // A new list replaces whatever Unity deserialized into this public field.
        InAppProductsInfo = new List<InAppProductInfo>();

        // Each ID joins a fixed prefix with a name from GameInfo.InApps.Ids, and the flag is true
        // for consumable products. IsConsumableProduct matches against these full strings, so a
        // product left out here counts as non-consumable.
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack1, true));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack2, true));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack3, true));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack4, true));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack5, true));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack6, true));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.autotap, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.doublecoins, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.doublebucks, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.lucky1, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.lucky2, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.lucky3, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.lucky4, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.premiumspin, true));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.pet1, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.pet2, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.pet3, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.pet4, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.pet5, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.room1, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.room2, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.room3, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.room4, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.room5, false));

        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.autotap2, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.autotap3, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.triplecoins, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.premiumspinx10, true));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.starterpack, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.premiumspinx10offer, true));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.lucky12, false));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.piggybank, true));
        InAppProductsInfo.Add(new InAppProductInfo("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.piggybankoffer, true));

        _inAppProductsRewards = new InAppProductsRewards();

        // The controller is always the Android one, whatever the platform.
        SetPurchasesControllerByPlatform();
    }

    void OnProductPurchased(string state, string productIdentifier, string error, bool isSuccess)
    {
    }


    // Use this for initialization
    void Start()
    {
        // Start follows this object's Awake, so the controller created there exists by now.
        _purchasesController.Initialize();
    }

    void SetPurchasesControllerByPlatform()
    {
        _purchasesController = new AndroidPurchasesController();
    }

    /// <summary>
    /// After this the list, controller and rewards are null, so later calls on this instance meet
    /// null fields.
    /// </summary>
    void OnDestroy()
    {
        InAppProductsInfo.Clear();
        InAppProductsInfo = null;
        _purchasesController = null;
        _inAppProductsRewards = null;
    }

    /// <summary>
    /// True as soon as one check passes, evaluated left to right: a bought room element, an
    /// autotap, double-coins, triple-coins or starter pack reward in the BOUGHT state, a premium
    /// multiplier of exactly 2, or a purchased casino offer. No other product from Awake's list is
    /// checked directly. The ProfileServer, LevelManager and HUDManager singletons must exist
    /// whenever the earlier checks are false.
    /// </summary>
    public bool HasBoughtInApp()
    {
        return ((ProfileServer.SINGLETON.GameProgressInfo.RoomSettings.ElementsBought.Count > 0) ||
                (_inAppProductsRewards.Autotap1State == InAppProductsRewards.InAppState.BOUGHT) ||
                (_inAppProductsRewards.Autotap2State == InAppProductsRewards.InAppState.BOUGHT) ||
                (_inAppProductsRewards.Autotap3State == InAppProductsRewards.InAppState.BOUGHT) ||
                (_inAppProductsRewards.DoublecoinsState == InAppProductsRewards.InAppState.BOUGHT) ||
                (_inAppProductsRewards.TriplecoinsState == InAppProductsRewards.InAppState.BOUGHT) ||
                (LevelManager.SINGLETON.PremiumDoubleMultiplier == 2) ||
                (_inAppProductsRewards.StarterpackState == InAppProductsRewards.InAppState.BOUGHT) ||
                HUDManager.SINGLETON.CasinoOfferButton.IsOfferPurchased());
    }

    /// <summary>
    /// The start event fires before the connection check, so listeners hear it even when the
    /// purchase then fails. Offline example: the start event fires, then NotifyError runs with
    /// SYSTEM_CONNECTION_ERROR and this ProductID; it logs and raises the error event with the same
    /// ID, so a listener can close whatever it opened on start.
    /// </summary>
    public void BuyOnlineProduct(string ProductID)
    {
        if (_buyOnlineProductStart != null)
        {
            _buyOnlineProductStart();
        }

        if (_purchasesController.IsConnected())
        {
            _purchasesController.PurchaseProduct(ProductID);
        }
        else
        {
            NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.SYSTEM_CONNECTION_ERROR, ProductID);
        }
    }

    /// <summary>
    /// Private, so outside code can only add or remove handlers through the register pair and can
    /// never raise or clear the event.
    /// </summary>
    private event Action _buyOnlineProductStart;

    public void RegisterBuyOnlineProductStart(Action Function)
    {
        _buyOnlineProductStart += Function;
    }

    public void UnRegisterBuyOnlineProductStart(Action Function)
    {
        _buyOnlineProductStart -= Function;
    }

    /// <summary>
    /// Offline, each call raises the error event with an empty product ID and returns a placeholder
    /// instead of a price. GetProductPriceFloat and GetProductCurrencySymbol follow the same
    /// pattern, returning 0 and a single dash.
    /// </summary>
    public string GetProductPrice(string ProductID)
    {
        if (_purchasesController.IsConnected())
        {
            return _purchasesController.GetProductPrice(ProductID);
        }
        else
        {
            NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.SYSTEM_CONNECTION_ERROR);
            return "--";
        }
    }

    public float GetProductPriceFloat(string ProductID)
    {
        if (_purchasesController.IsConnected())
        {
            return _purchasesController.GetProductPriceFloat(ProductID);
        }
        else
        {
            NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.SYSTEM_CONNECTION_ERROR);
            return 0f;
        }
    }

    public string GetProductCurrencySymbol(string ProductID)
    {
        if (_purchasesController.IsConnected())
        {
            return _purchasesController.GetProductCurrencySymbol(ProductID);
        }
        else
        {
            NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.SYSTEM_CONNECTION_ERROR);
            return "-";
        }
    }

    /// <summary>
    /// Receives false from NotifyError on RESTORE_PRODUCTS_ERROR and true from NotifySuccess on
    /// RESTORE_PRODUCTS_COMPLETE.
    /// </summary>
    private event Action<bool> _restorePurchaseResult;

    public void RegisterRestorePurchasesResult(Action<bool> Function)
    {
        _restorePurchaseResult += Function;
    }

    public void UnregisterRestorePurchasesResult(Action<bool> Function)
    {
        _restorePurchaseResult -= Function;
    }

    public void RestorePurchases()
    {
    }

    /// <summary>
    /// Lock and unlock state lives in InAppProductsRewards; this only forwards the ID and returns
    /// its result.
    /// </summary>
    public bool LockInAppProductReward(string ProductID)
    {
        return _inAppProductsRewards.LockInAppProductReward(ProductID);
    }

    /// <summary>
    /// The success event is raised whatever the unlock returns. Passing restored as true unlocks
    /// silently, so restored products don't fire purchase-success listeners.
    /// </summary>
    public bool UnlockInAppProductReward(string ProductID, bool restored = false)
    {
        bool result = _inAppProductsRewards.UnlockInAppProductReward(ProductID);
        if (!restored)
        {
            LauchPurchaseProcessSuccessfulEvent(ProductID);
        }

        return result;
    }

    /// <summary>
    /// Every error kind is logged and ends by raising the error event with the failed product's ID
    /// (empty when no product is concerned); only a restore error also reports false to restore listeners.
    /// </summary>
    public void NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg Error, string ProductID = "")
    {
        Debug.LogWarning("InApp Billing System -- PurchaseServer Error:" + Error.ToString());
        switch (Error)
        {

            // Every case except RESTORE_PRODUCTS_ERROR only breaks, so those kinds get just the
            // shared log and error event; handling for a single kind belongs in its own case.
            case Constants.InAppPurchasesInfo.PurchaseErrorMsg.USER_CANCELED_ERROR:
                break;
            case Constants.InAppPurchasesInfo.PurchaseErrorMsg.BILLING_SYSTEM_UNAVALIABLE_ERROR:
                break;
            case Constants.InAppPurchasesInfo.PurchaseErrorMsg.SYSTEM_CONNECTION_ERROR:
                break;
            case Constants.InAppPurchasesInfo.PurchaseErrorMsg.PRODUCTS_LIST_REQUEST_ERROR:
                break;
            case Constants.InAppPurchasesInfo.PurchaseErrorMsg.PRODUCT_ALREADY_OWNED_ERROR:
                break;
            case Constants.InAppPurchasesInfo.PurchaseErrorMsg.DEFERRED_PURCHASE_ERROR:
                break;
            case Constants.InAppPurchasesInfo.PurchaseErrorMsg.UNKNOWN_ERROR:
                break;
            case Constants.InAppPurchasesInfo.PurchaseErrorMsg.RESTORE_PRODUCTS_ERROR:
                if (_restorePurchaseResult != null)
                {
                    _restorePurchaseResult(false);
                }
                break;
            default:
                break;
        }

        // This runs for every kind after the switch, so on a restore error the restore listeners
        // hear false before the error listeners get the ID.
        LauchPurchaseProcessErrorEvent(ProductID);
    }

    /// <summary>
    /// Success messages only log, plus report true to restore listeners for a completed restore.
    /// The purchase-success event comes from UnlockInAppProductReward instead, so
    /// PRODUCT_PURCHASE_COMPLETE on its own changes nothing.
    /// </summary>
    public void NotifySuccess(Constants.InAppPurchasesInfo.PurchaseSuccessMsg MsgType)
    {
        Debug.LogWarning("InApp Billing System -- PurchaseServer Success:" + MsgType.ToString());
        switch (MsgType)
        {
            case Constants.InAppPurchasesInfo.PurchaseSuccessMsg.PRODUCT_PURCHASE_COMPLETE:
                break;
            case Constants.InAppPurchasesInfo.PurchaseSuccessMsg.RESTORE_PRODUCTS_COMPLETE:
                if (_restorePurchaseResult != null)
                {
                    _restorePurchaseResult(true);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Linear search using ordinal string equality on the full prefixed ID; the first match wins,
    /// and an unknown ID returns false.
    /// </summary>
    public bool IsConsumableProduct(string ProductID)
    {
        for (int i = 0; i < InAppProductsInfo.Count; ++i)
        {
            if (InAppProductsInfo[i].ID == ProductID)
            {
                return InAppProductsInfo[i].IsComsumable;
            }
        }
        return false;
    }

    private event Action<string> _purchaseProductSuccessful;
    public void RegisterPurchaseProcessSuccessful(Action<string> Function)
    {
        _purchaseProductSuccessful += Function;
    }

    public void UnregisterPurchaseProcessSuccessful(Action<string> Function)
    {
        _purchaseProductSuccessful -= Function;
    }

    /// <summary>
    /// An event with no handlers is null, hence the check before invoking it; the error launcher
    /// below does the same.
    /// </summary>
    private void LauchPurchaseProcessSuccessfulEvent(string ProductID)
    {
        if (_purchaseProductSuccessful != null)
        {
            _purchaseProductSuccessful(ProductID);
        }
    }

    private event Action<string> _purchaseProductError;
    public void RegisterPurchaseProcessError(Action<string> Function)
    {
        _purchaseProductError += Function;
    }

    public void UnregisterPurchaseProcessError(Action<string> Function)
    {
        _purchaseProductError -= Function;
    }

    private void LauchPurchaseProcessErrorEvent(string ProductID)
    {
        if (_purchaseProductError != null)
        {
            _purchaseProductError(ProductID);
        }
    }

    /// <summary>
    /// Serializable lets Unity serialize the entries of InAppProductsInfo, though Awake rebuilds
    /// that list.
    /// </summary>
    [Serializable]
    public class InAppProductInfo
    {
        public string ID = string.Empty;
        public bool IsComsumable = false;

        public InAppProductInfo(string _ID, bool _IsComsumable)
        {
            ID = _ID;
            IsComsumable = _IsComsumable;
        }

    }
}
