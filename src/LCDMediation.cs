/*
 * Lazily created singleton between LCDMain and a platform back end. InitMediation creates the
 * instance and asks LCDMediationFactory for the back end once. Every public static checks that the
 * instance exists, logging an error instead of throwing when it does not, and forwards to a
 * private method that calls the back end. InitTest can also create the instance but never creates
 * the back end, so InitMediation must run first for any call to reach native code.
 */
using UnityEngine;

public class LCDMediation
{
    /// <summary>
    /// Set by InitMediation or InitTest and never reset, so whichever runs first creates the
    /// instance both share.
    /// </summary>
    private static LCDMediation sharedInstance = null;
    /// <summary>
    /// Null until InitLCDMediation runs; once set it is never replaced.
    /// </summary>
    private LCDMediationFactoryObject lcdObject = null;

    /// <summary>
    /// Returns null until one of the init methods has run.
    /// </summary>
    public static LCDMediation SharedInstance
    {
        get {
            return sharedInstance; 
        }
    }
	
	#region public Init Methods

	/// <summary>
	/// A second call does nothing, so the delegate passed first stays the one that receives events
	/// for the whole session. An instance made earlier by InitTest gets its back end here.
	/// </summary>
	public static void InitMediation(LCDMediationDelegate delegateObject)
	{
        if(sharedInstance == null)
        {
			sharedInstance = new LCDMediation();
        }
        sharedInstance.InitLCDMediation(delegateObject);
	}
    
    #endregion
    
    #region Ad Methods

    public static void ShowBannerAd(string placement)
	{
		// A missing instance only logs: no exception reaches the game, and nothing is shown.
		if (sharedInstance == null)
        {
            Debug.LogError("You must call InitLCD first");
        }
        else
        {
            sharedInstance.ShowBanner(placement);
        }
    }

    public static void ShowInterstitialAd(string placement)
    {
		if (sharedInstance == null)
        {
            Debug.LogError("You must call InitLCD first");
        }
        else
        {
            sharedInstance.ShowInterstitial(placement);
        }
    }

    public static void ShowVideoRewardedAd(string placement)
    {
    	if (sharedInstance == null)
        {
            Debug.LogError("You must call InitLCD first");
        }
        else
        {
            sharedInstance.ShowVideoRewarded(placement);
        }
    }

    #endregion

    #region Public helper Methods

    public static bool isBannerReady()
    {
        // Reports false when not initialized, so callers treat "no instance" the same as "ad not
        // loaded".
        if (sharedInstance == null)
        {
            Debug.LogError("You must call InitWithAppId first");
            return false;
        }
        else
            return sharedInstance.isBannerReadyMediation();
    }

    public static bool isInterstitialReady()
    {
        if (sharedInstance == null)
        {
            Debug.LogError("You must call InitWithAppId first");
            return false;
        }
        else
            return sharedInstance.isInterstitialReadyMediation();
    }

    public static bool isRewardedVideoReady()
    {
        if (sharedInstance == null)
        {
            Debug.LogError("You must call InitWithAppId first");
            return false;
        }
        else
            return sharedInstance.isRewardedVideoReadyMediation();
    }

    public static void SetLogging(bool status)
    {
        if (sharedInstance == null)
        {
            Debug.LogError("You must call InitWithAppId first");
        }
        else
            sharedInstance.SetLoggingStatus(status);
    }

    /// <summary>
    /// Creates the instance without a back end; until InitMediation gives it one, Test only logs
    /// an error.
    /// </summary>
    public static void InitTest(string appId)
    {
        if (sharedInstance == null)
        {
            sharedInstance = new LCDMediation();
        }
        sharedInstance.Test(appId);
    }

    public static void HideBanner()
    {
		if (sharedInstance == null)
        {
            Debug.LogError("You must call InitWithAppId first");
        }
        else
            sharedInstance.Hide();
    }

    public static void SetUserConsent(bool consent)
    {
        if (sharedInstance == null)
        {
            Debug.LogError("You must call InitWithAppId first");
        }
        else
            sharedInstance.setUserConsent(consent);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// The null check means the factory runs and the back end receives the delegate only on the
    /// first call.
    /// </summary>
    private void InitLCDMediation(LCDMediationDelegate delegateObject)
    {
        if (lcdObject == null)
        {
			lcdObject = LCDMediationFactory.InitLCDMediationObjects();
            lcdObject.InitLCDMediation(delegateObject);
        }
    }

    /// <summary>
    /// These private forwards use lcdObject without a check, so they rely on InitMediation having
    /// run; the public guards only test sharedInstance, which InitTest alone can set.
    /// </summary>
    private void ShowBanner(string placement)
    {
        lcdObject.ShowBannerAd(placement);
    }

    private void ShowInterstitial(string placement)
    {
        lcdObject.ShowInterstitialAd(placement);
    }

    private void ShowVideoRewarded(string placement)
    {
        lcdObject.ShowVideoRewardedAd(placement);
    }

    private void Hide()
    {
        lcdObject.HideBannerAd();
    }

    private bool isBannerReadyMediation()
    {
        return lcdObject.IsBannerReady();
    }

    private bool isInterstitialReadyMediation()
    {
        return lcdObject.IsInterstitialReady();
    }

    private bool isRewardedVideoReadyMediation()
    {
        return lcdObject.IsRewardedVideoReady();
    }

    private void SetLoggingStatus(bool status)
    {
        lcdObject.SetLogging(status);
    }

    private void Test(string appID)
    {
        // Unlike the other forwards, Test checks lcdObject itself, so InitTest before
        // InitMediation logs instead of failing.
        if (lcdObject == null)
        {
            Debug.LogError("You must call InitMediation first");
        }
        else
            lcdObject.ShowTestSuite(appID);
    }

    private void setUserConsent(bool consent){
        lcdObject.SetUserConsent(consent);
    }
    #endregion
}
