/*
 * Back end for platforms other than iOS and Android: every call only logs, and nothing calls the
 * game's delegate, so no ad events ever arrive.
 */
using UnityEngine;

internal class LanraNoMediationEditor : LCDMediationFactoryObject 
{

    public void HideBannerAd()
    {
        Debug.Log("Hide");
    }
    
    public void InitLCDMediation(LCDMediationDelegate delegateObject)
	{
		Debug.Log("InitAlleTroWithAppId");
	}

    public void ShowTestSuite(string appId)
    {
        Debug.Log("InitTest");
    }

    /// <summary>
    /// Returning true lets game code that checks readiness go on to the show calls, which then only
    /// log.
    /// </summary>
    public bool IsBannerReady()
	{
		return true;
	}
	
    public bool IsInterstitialReady()
	{
		return true;
	}

    public bool IsRewardedVideoReady()
	{
		return true;
	}

    #region Public net methods
    
    public void SetLogging(bool status)
	{
		Debug.Log("SetLogging");
	}
	
	public void ShowBannerAd(string placement)
	{
		Debug.Log("ShowBannerWithZoneId");
	}

    public void ShowInterstitialAd(string zoneId)
	{
		Debug.Log("ShowInterstitialWithZoneId");
	}

    public void ShowVideoRewardedAd(string zoneId)
	{
		Debug.Log("ShowVideoRewardedWithZoneId");
    }
    public void SetUserConsent(bool consent){
        Debug.Log("SetUserConsent");
    }
    #endregion
}
