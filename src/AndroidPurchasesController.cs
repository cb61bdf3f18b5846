public class AndroidPurchasesController : PurchasesControllerBase
{
    public AndroidPurchasesController()
    {

    }

    public override bool IsConnected()
    {
        return AlleTro.Bridge.IsConnected;
    }

    /// <summary>
    /// Initializes the IAP and declares the InAppProducts
    /// </summary>
    public override void Initialize()
    {
        for (int i = 0; i < GameInfo.InApps.GetIdsLength(); i++)
        {
            AlleTro.Bridge.addProduct(PurchasesServer.SINGLETON.InAppProductsInfo[i].ID);
        }

        AlleTro.Bridge.addEventListener("ON_BILLING_SETUP_FINISHED");
        AlleTro.Bridge.addEventListener("ON_PRODUCT_PURCHASED");
        AlleTro.Bridge.addEventListener("ON_PRODUCT_CONSUMED");

        AlleTro.Bridge.OnBillingConnected += OnBillingConnected;
        AlleTro.Bridge.OnTransactionComplete += OnProductPurchased;
        AlleTro.Bridge.OnProductConsumed += OnProductConsumed;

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
        return AlleTro.Bridge.GetProductById(ProductID).price;
    }

    /// <param name="ProductID">product name or its ID</param>
    /// <return>returns currency symbols for given in-app product id (name), works only if previously thers was an attempt to buy this product</return>
    public override string GetProductCurrencySymbol(string ProductID)
    {
        System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(@"([^\d,. ]+)");

        var match = re.Match(AlleTro.Bridge.getProductLocalizedPrice(ProductID));

        if (match.Success)
        {
            return match.Groups[1].Value;
        }

        return string.Empty;
    }

    public override void RestorePurchases()
    {
    }

    private void OnBillingConnected(bool isSuccess)
    {
        if (isSuccess)
        {
            UnityEngine.Debug.Log("ALLETRO OnBillingConnected success");
            AlleTro.Bridge.addEventListener("ON_RETRIEVE_PRODUC_FINISHED");
            AlleTro.Bridge.OnRetrieveProductFinished += OnRetriveProductsFinished;
            AlleTro.Bridge.RetrieveProducDetails();
        }
        else
        {
            UnityEngine.Debug.Log("ALLETRO OnBillingConnected failed");
            PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.SYSTEM_CONNECTION_ERROR);
        }
    }

    private void OnRetriveProductsFinished(bool isSuccess)
    {
        if (isSuccess)
        {
            UnityEngine.Debug.Log("ALLETRO OnRetriveProductsFinished Success");
            ProcessInventory();
        }
        else
        {
            UnityEngine.Debug.Log("ALLETRO OnRetriveProductsFinished Failed");
            PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.PRODUCTS_LIST_REQUEST_ERROR);
        }
    }

    private void OnProductPurchased(string state, string productIdentifier, string error, bool isSuccess)
    {
        if (isSuccess)
        {
            OnProcessingPurchasedProduct(productIdentifier);
        }
        else
        {
            if (error == "BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE")
            {
                PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.BILLING_SYSTEM_UNAVALIABLE_ERROR, productIdentifier);
            }
            else if (error == "BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED")
            {
                PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.PRODUCT_ALREADY_OWNED_ERROR, productIdentifier);
            }
            else if (error == "BILLING_RESPONSE_RESULT_USER_CANCELED" || error == "BILLINGHELPERR_USER_CANCELLED")
            {
                PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.USER_CANCELED_ERROR, productIdentifier);
            }
            else if (error == "BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE" || error == "BILLING_RESPONSE_RESULT_DEVELOPER_ERROR" ||
                    error == "BILLING_RESPONSE_RESULT_ERROR" || error == "BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED" || error == "error unknown" )
            {
                PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.UNKNOWN_ERROR, productIdentifier);
            }
            else
            {
                PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.UNKNOWN_ERROR, productIdentifier);
            }
        }
    }

    private void OnProductConsumed(bool isSuccess, string productIdentifier, string error)
    {
        if (isSuccess)
        {
            PurchasesServer.SINGLETON.UnlockInAppProductReward(productIdentifier);
            PurchasesServer.SINGLETON.NotifySuccess(Constants.InAppPurchasesInfo.PurchaseSuccessMsg.PRODUCT_PURCHASE_COMPLETE);
        }
        else
        {
            if (error == "BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE")
            {
                PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.BILLING_SYSTEM_UNAVALIABLE_ERROR, productIdentifier);
            }
            else if (error == "BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED")
            {
                PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.PRODUCT_ALREADY_OWNED_ERROR, productIdentifier);
            }
            else if (error == "BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE" || error == "BILLING_RESPONSE_RESULT_DEVELOPER_ERROR" ||
                    error == "BILLING_RESPONSE_RESULT_ERROR" || error == "BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED" || error == "error unknown")
            {
                PurchasesServer.SINGLETON.NotifyError(Constants.InAppPurchasesInfo.PurchaseErrorMsg.UNKNOWN_ERROR, productIdentifier);
            }
        }
        
    }

    /// <summary>
    /// Checks the if the bought products that are available and lock the one that are not
    /// </summary>
    public void ProcessInventory()
    {
        #if !CLOSED_SALES
        foreach(PurchasesServer.InAppProductInfo info in PurchasesServer.SINGLETON.InAppProductsInfo)
        { 
            if (AlleTro.Bridge.IsProductPurchased(info.ID))
            {
                if (!PurchasesServer.SINGLETON.IsConsumableProduct(info.ID))
                {
                    PurchasesServer.SINGLETON.UnlockInAppProductReward(info.ID, true);
                }
                else
                { 
                    AlleTro.Bridge.Consume(info.ID);
                }
            }
            else
            {
                if (!PurchasesServer.SINGLETON.IsConsumableProduct(info.ID))
                {
                    PurchasesServer.SINGLETON.LockInAppProductReward(info.ID);
                }
            }
        }
        #endif
    }


    /// <summary>
    /// Inits the purchase for the android different products
    /// </summary>
    /// <param name="ProductID">Product ID</param>
    private void OnProcessingPurchasedProduct(string ProductID)
    {
        UnityEngine.Debug.Log ("[In-App] OnProcessingPurchasedProduct " + ProductID);

        // Split ProductID to get the full package name.
        string[] idParts = ProductID.Split('.');
        // Log but only with the las part.

        GoogleAnalyticsServer.SINGLETON.SendInAppRealMoneyevent(idParts[idParts.Length - 1], HUDManager.SINGLETON.GetPick().CurrentLevel.ToString(), GetProductPrice(ProductID));

        if (!PurchasesServer.SINGLETON.IsConsumableProduct(ProductID))
        {
            PurchasesServer.SINGLETON.UnlockInAppProductReward(ProductID);
            PurchasesServer.SINGLETON.NotifySuccess(Constants.InAppPurchasesInfo.PurchaseSuccessMsg.PRODUCT_PURCHASE_COMPLETE);
        }
        else
        {
            AlleTro.Bridge.Consume(ProductID);
        }
    }
}
