using System;
using System.Collections.Generic;
using Constants;
using UnityEngine;

/// <summary>
/// The game's ads facade: starts the mediation (LCDMain), shows rewarded and interstitial ads for
/// a placement tag, and reports each ad event to its listeners as a HeyZapInfo.ResultCodes value
/// with the tag. A rewarded video reports incentivized_result_complete when it rewards, or
/// incentivized_result_incomplete when it closes without reward; every closed ad reports hide.
/// Banner events go to the HeyzapBannerAdsManager, not to the listeners.
/// </summary>
public class HeyzapServer : MonoBehaviour, LCDMediationDelegate
{
    private static HeyzapServer _instance = null;

    private List<Action<HeyZapInfo.ResultCodes, string>> _listeners = new List<Action<HeyZapInfo.ResultCodes, string>>();
    private string _interstitialTag;
    private string _videoTag;
    private bool _showingInterstitial;
    private bool _showingVideo;
    private bool _videoRewarded;

    /// <summary>
    /// Made on first use when no scene holds one, on its own object kept through scene loads.
    /// </summary>
    public static HeyzapServer SINGLETON
    {
        get
        {
            if (_instance == null)
            {
                new GameObject("HeyzapServer").AddComponent<HeyzapServer>();
            }
            return _instance;
        }
    }

    public HeyzapBannerAdsManager HeyzapBannerAdsManager { get; set; }

    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
        LCDMain.InitMediation(this);
    }

    public void RegisterProcessResult(Action<HeyZapInfo.ResultCodes, string> callback)
    {
        if (!_listeners.Contains(callback))
        {
            _listeners.Add(callback);
        }
    }

    public void UnregisterProcessResult(Action<HeyZapInfo.ResultCodes, string> callback)
    {
        _listeners.Remove(callback);
    }

    public void ShowIncentivizedAd(string tag)
    {
        _videoTag = tag;
        if (!LCDMain.isRewardedVideoReady())
        {
            Report(HeyZapInfo.ResultCodes.fetched_failed, tag);
            return;
        }
        _showingVideo = true;
        _videoRewarded = false;
        LCDMain.ShowVideoRewardedAd(tag);
    }

    public void ShowIntersitialAd(string tag)
    {
        _interstitialTag = tag;
        if (!LCDMain.isInterstitialReady())
        {
            Report(HeyZapInfo.ResultCodes.fetched_failed, tag);
            return;
        }
        _showingInterstitial = true;
        LCDMain.ShowInterstitialAd(tag);
    }

    #region LCDMediationDelegate

    public void OnLoaded(LCDMain.AdTypes adType)
    {
        if (adType != LCDMain.AdTypes.BANNER)
        {
            Report(HeyZapInfo.ResultCodes.available, TagOf(adType, null));
        }
    }

    public void OnError(string description, LCDMain.AdTypes type, string zoneId)
    {
        if (type == LCDMain.AdTypes.BANNER)
        {
            return;
        }
        // An error while an ad was asked for is a failed show; otherwise loading failed.
        bool showing = IsVideo(type) ? _showingVideo : _showingInterstitial;
        if (IsVideo(type)) { _showingVideo = false; } else { _showingInterstitial = false; }
        Report(showing ? HeyZapInfo.ResultCodes.failed : HeyZapInfo.ResultCodes.fetched_failed, TagOf(type, zoneId));
    }

    public void OnClick(LCDMain.AdTypes adType, string zoneId)
    {
        if (adType != LCDMain.AdTypes.BANNER)
        {
            Report(HeyZapInfo.ResultCodes.click, TagOf(adType, zoneId));
        }
    }

    public void OnClose(LCDMain.AdTypes adType, string zoneId)
    {
        if (adType == LCDMain.AdTypes.BANNER)
        {
            return;
        }
        if (IsVideo(adType))
        {
            if (_showingVideo && !_videoRewarded)
            {
                Report(HeyZapInfo.ResultCodes.incentivized_result_incomplete, TagOf(adType, zoneId));
            }
            _showingVideo = false;
        }
        else
        {
            _showingInterstitial = false;
        }
        Report(HeyZapInfo.ResultCodes.hide, TagOf(adType, zoneId));
    }

    public void OnShow(LCDMain.AdTypes adType, string zoneId)
    {
        if (adType == LCDMain.AdTypes.BANNER)
        {
            if (HeyzapBannerAdsManager != null)
            {
                HeyzapBannerAdsManager.OnBannerShowHandler();
            }
            return;
        }
        Report(HeyZapInfo.ResultCodes.show, TagOf(adType, zoneId));
    }

    public void OnReward(LCDMain.AdTypes adType, string zoneId)
    {
        if (!_videoRewarded)
        {
            _videoRewarded = true;
            Report(HeyZapInfo.ResultCodes.incentivized_result_complete, TagOf(adType, zoneId));
        }
    }

    #endregion

    private static bool IsVideo(LCDMain.AdTypes adType)
    {
        return adType == LCDMain.AdTypes.VIDEOREWARDED;
    }

    /// <summary>
    /// The mediation gives no zone id back, so the tag of the last request of that kind is used.
    /// </summary>
    private string TagOf(LCDMain.AdTypes adType, string zoneId)
    {
        return zoneId ?? (IsVideo(adType) ? _videoTag : _interstitialTag);
    }

    /// <summary>
    /// A copy of the list is walked, since listeners unregister while being called.
    /// </summary>
    private void Report(HeyZapInfo.ResultCodes result, string tag)
    {
        foreach (Action<HeyZapInfo.ResultCodes, string> listener in _listeners.ToArray())
        {
            listener(result, tag);
        }
    }
}
