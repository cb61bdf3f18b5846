/*
 * Android back end of LCDMediationFactoryObject. InitLCDMediation stores the game's delegate, gets
 * the hidden DradevexGameObject and hands the Java gate a listener proxy. Later calls post work to
 * the UI thread with runOnUiThread, while the ready checks call Java directly and return its
 * answer. The listener only enqueues AdEvents; DradevexGameObject drains them on Unity's main
 * thread and calls RunEvent, which picks the delegate method. InitJavaObjects must run before any
 * other method, since they all use activity or gate.
 */
using UnityEngine;

/// <summary>
/// Android back end: calls go to a Java class on the UI thread, and Java callbacks return through
/// DradevexGameObject.
/// </summary>
public class LCDMediationAndroid : LCDMediationFactoryObject
{
    /// <summary>
    /// Receives every callback through RunEvent; replaced on each InitLCDMediation.
    /// </summary>
    private LCDMediationDelegate delegateObject;
    
    private AndroidJavaClass unityPlayer;
    private AndroidJavaObject activity;
    private AndroidJavaClass gate;
    
    private DradevexGameObject dradevexGameObject;

    public void InitLCDMediation(LCDMediationDelegate delegateObject)
	{
        this.delegateObject = delegateObject;

        // GetInstance reuses or creates the persistent DradevexGameObject and points it back at
        // this object, so queued events come to this RunEvent.
        DradevexGameObject dradevexGameObject = DradevexGameObject.GetInstance(this);
        
        InitJavaObjects();
        // Runnables posted from Unity's thread run on the UI thread in posting order, so logging
        // is on before init starts.
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            gate.CallStatic("setLogging", true);
		}));

		activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            // The proxy keeps the DradevexGameObject so that Java callbacks can reach its queue.
            gate.CallStatic("init", activity, new LCDMockMediationListener( dradevexGameObject));
		}));
	}

    public void InitJavaObjects()
    {
        unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        gate = new AndroidJavaClass("com.alletro.lcdmockmediation.LCDMockMediation");
    }

    public void ShowInterstitialAd(string placement)
	{

		// Returns at once; whether the ad showed is reported later through onShow or onError.
		activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
			gate.CallStatic("showInterstitial", activity, placement);
        }));
    }

    public void ShowVideoInterstitialAd(string placement)
    {
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            gate.CallStatic("showVideo", activity, placement);
        }));
    }

    public void ShowVideoRewardedAd(string placement)
	{
		activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
			gate.CallStatic("showRewardedVideo", activity, placement);
        }));
    }

    public void ShowBannerAd(string placement)
	{
		activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
			gate.CallStatic("showBanner", activity, placement);
        }));
    }

    
    public bool IsBannerReady()
	{
        // Runs synchronously on the calling thread, unlike the show calls, so the Java result
        // comes back directly; the enum value is the type number Java expects.
        return gate.CallStatic<bool>("isAdTypeLoaded", (int)LCDMain.AdTypes.BANNER);
	}
		
    public bool IsInterstitialReady()
	{
        return gate.CallStatic<bool>("isAdTypeLoaded", (int)LCDMain.AdTypes.INTERSTITIAL);
	}

    public bool IsVideoReady()
    {
        return gate.CallStatic<bool>("isAdTypeLoaded", (int)LCDMain.AdTypes.VIDEOINTERSTITIAL);
    }

    public bool IsRewardedVideoReady()
	{
        return gate.CallStatic<bool>("isAdTypeLoaded", (int)LCDMain.AdTypes.VIDEOREWARDED);
	}

    #region Public net methods
    
    public void SetLogging(bool status)
	{
		activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
			gate.CallStatic("setLogging", status);
        }));
    }

    public void ShowTestSuite(string appId)
	{
		activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
			// The appId argument is not passed on; Java receives only the activity.
			gate.CallStatic("initTest", activity);
        }));
    }

    #endregion

    /// <summary>
    /// Empty body, so HideBanner has no effect on Android.
    /// </summary>
    public void HideBannerAd()
    {

    }

    public void SetUserConsent(bool consent)
    {
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            gate.CallStatic("setUserConsent", consent);
        }));
    }

    public void RunEvent(DradevexGameObject.AdEvent e)
    {
        Debug.Log("RunEvent");
        switch (e.adState)
        {
            case DradevexGameObject.AdStates.AdLoaded:
                // Every listener callback enqueues null as zoneId, so the delegate methods below
                // that take a zone receive null.
                delegateObject.OnLoaded(e.adType);
                break;
            case DradevexGameObject.AdStates.AdFailed:
                // The Java description is not kept; the delegate always gets the fixed text
                // "Error".
                delegateObject.OnError("Error", e.adType, e.zoneId);
                break;
            case DradevexGameObject.AdStates.AdCliked:
                delegateObject.OnClick(e.adType, e.zoneId);
                break;
            case DradevexGameObject.AdStates.AdClosed:
                delegateObject.OnClose(e.adType, e.zoneId);
                break;
            case DradevexGameObject.AdStates.AdShowed:
                delegateObject.OnShow(e.adType, e.zoneId);
                break;
            case DradevexGameObject.AdStates.AdReward:
                delegateObject.OnReward(e.adType, e.zoneId);
                break;
        }
    }

    /// <summary>
    /// AndroidJavaProxy dispatches Java interface calls by method name, so these names and
    /// parameters must match the Java listener. They run on Java threads, which is why each only
    /// enqueues. Name and extra are dropped, and the int type is cast straight to AdTypes.
    /// </summary>
    class LCDMockMediationListener : AndroidJavaProxy
    {
        private DradevexGameObject delegateObject;

        public LCDMockMediationListener(DradevexGameObject del) : base("com.alletro.lcdmockmediation.LCDMockMediation$LCDMediationListener")
        {
            delegateObject = del;
        }

        void onInit(bool state)
        {
        }

        void onMediationTypeLoad(int type)
        {
            Debug.Log("Android onMediationLoaded");
            
            delegateObject.adEvents.Enqueue(new DradevexGameObject.AdEvent(DradevexGameObject.AdStates.AdLoaded, (LCDMain.AdTypes)type, null));

        }

        void onClose( int type, string name, string extra)
        {
            Debug.Log("Android onClose");

            delegateObject.adEvents.Enqueue(new DradevexGameObject.AdEvent(DradevexGameObject.AdStates.AdClosed, (LCDMain.AdTypes)type, null));
        }

        void onClick(int type, string name, string extra)
        {
            Debug.Log("Android onClick");
            
            delegateObject.adEvents.Enqueue(new DradevexGameObject.AdEvent(DradevexGameObject.AdStates.AdCliked, (LCDMain.AdTypes)type, null));
        }
        
        void onError(string description, int type, string extra)
        {
            Debug.Log("Android onError");

            delegateObject.adEvents.Enqueue(new DradevexGameObject.AdEvent(DradevexGameObject.AdStates.AdFailed, (LCDMain.AdTypes)type, null));
        }
        
        void onShow(int type, string name, string extra, int width, int height)
        {
            // width and height appear only in this log line; the event carries just the type.
            Debug.Log("Android onShow "+ width +" "+ height);
            
            delegateObject.adEvents.Enqueue(new DradevexGameObject.AdEvent(DradevexGameObject.AdStates.AdShowed, (LCDMain.AdTypes)type, null));
        }
        
        void onReward(int type, string name, string extra)
        {
            Debug.Log("Android onReward");

            delegateObject.adEvents.Enqueue(new DradevexGameObject.AdEvent(DradevexGameObject.AdStates.AdReward, (LCDMain.AdTypes)type, null));
        }
    }
}
