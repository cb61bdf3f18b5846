/*
 * Static entry point for game code. Each method forwards to the matching LCDMediation static,
 * which checks that InitMediation ran before reaching the platform back end. It also holds the
 * AdTypes enum that both native back ends use to translate ad-type numbers.
 */
using System;
using UnityEngine;

public class LCDMain
{
	#region Enum LCDBannerShowOptions
	
	/// <summary>
	/// Holds a banner position string limited to the two constants; a new instance starts at
	/// bottom.
	/// </summary>
	public class LCDBannerShowOptions
	{
		public const string POSITION_TOP = "top";
		public const string POSITION_BOTTOM = "bottom";
		private const string DEFAULT_POSITION = POSITION_BOTTOM;
		private string position = POSITION_BOTTOM;
		
		public string Position
		{
			set
			{
				// Any other value is dropped and the old one kept: setting "middle" after "top"
				// leaves Position at "top".
				if (value == POSITION_TOP || value == POSITION_BOTTOM)
				{
					position = value;
				}
			}

			get
			{
				return position;
			}
		}
	}
    #endregion

    /// <summary>
    /// These numbers cross into native code: Android sends (int)AdTypes to isAdTypeLoaded and casts
    /// callback ints back, and iOS parses callback strings and casts them, so changing a value
    /// changes which ad type is meant.
    /// </summary>
    public enum AdTypes{ BANNER = 0, INTERSTITIAL = 1, VIDEOINTERSTITIAL = 2, VIDEOREWARDED = 3 };

    #region Static Methods

    public static void InitMediation(LCDMediationDelegate delegateObject)
    {
		LCDMediation.InitMediation(delegateObject);
	}

    public static void ShowBannerAd(string placement)
    {
        LCDMediation.ShowBannerAd(placement);
    }

    public static void ShowInterstitialAd(string placement)
    {
        LCDMediation.ShowInterstitialAd(placement);
    }

    public static void ShowVideoRewardedAd(string placement)
    {
        LCDMediation.ShowVideoRewardedAd(placement);
    }

    
    public static bool isBannerReady()
    {
        return LCDMediation.isBannerReady();
    }

    public static bool isInterstitialReady()
    {
        return LCDMediation.isInterstitialReady();
    }

    public static bool isRewardedVideoReady()
    {
        return LCDMediation.isRewardedVideoReady();
    }

    public static void SetLogging(bool status)
    {
        LCDMediation.SetLogging(status);
    }

    public static void InitTest(string appId)
    {
        LCDMediation.InitTest(appId);
    }

    public static void HideBanner()
	{
		LCDMediation.HideBanner();
	}

    public static void SetUserConsent(bool consent){
        LCDMediation.SetUserConsent(consent);
    }
    #endregion
}
