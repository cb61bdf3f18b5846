/*
 * iOS back end and its callback receiver. LCDMediationiOS forwards each call to a native function
 * linked into the app and turns bools into "1" or "0" strings. On init it makes an
 * LCDMediationiOSDelegate, which registers static C# functions as native callbacks. Those
 * functions parse the ad type from a string and call the game's delegate directly, without the
 * queue the Android side uses. They reach the delegate through a static instance, because
 * AOT-compiled callbacks from native code must be static methods.
 */
using UnityEngine;

using System.Runtime.InteropServices;
using AOT;


public class LCDMediationiOS : LCDMediationFactoryObject
{
    /// <summary>
    /// Created on the first init and reused on later ones.
    /// </summary>
    private LCDMediationiOSDelegate lCDiOSDelegate;
    private LCDMediationDelegate lCDDelegate;

    public void InitLCDMediation(LCDMediationDelegate delegateObject)
    {
        lCDDelegate = delegateObject;
        if (lCDiOSDelegate == null)
        {
            lCDiOSDelegate = new LCDMediationiOSDelegate();
        }
        initMediatioWithAppId("");
        // SetDelegate stores the delegate only on its first call, so later inits keep the first
        // delegate for callbacks.
        lCDiOSDelegate.SetDelegate(lCDDelegate);
        lCDiOSDelegate.RegisterDelegates(lCDDelegate);
    }

    public void ShowInterstitialAd(string placement)
    {
        showInterstitial(placement);
    }

    public void ShowVideoRewardedAd(string placement)
    {
        showVideoRewarded(placement);
    }

    public void ShowBannerAd(string placement)
    {
        showBanner(placement);
    }

    public bool IsBannerReady()
    {
        return isBannerReady();
    }

    public bool IsInterstitialReady()
    {
        return isInterstitialReady();
    }

    public bool IsRewardedVideoReady()
    {
        return isRewardedVideoReady();
    }

    public void SetLogging(bool status)
    {
        // The native setLogging takes a string flag rather than a bool.
        if (status)
        {
            setLogging("1");
        }
        else {
            setLogging("0");
        }
    }

    public void ShowTestSuite(string appId)
    {
        initTest(appId);
    }

    #region DLLImports

    /// <summary>
    /// "__Internal" binds to functions statically linked into the app binary rather than to a
    /// separate library; each EntryPoint must match a native symbol name.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "initMediatioWithAppId")]
    extern static private void initMediatioWithAppId(string appId);

    [DllImport("__Internal", EntryPoint = "showBanner")]
    extern static private void showBanner(string appId);

    [DllImport("__Internal", EntryPoint = "showInterstitial")]
    extern static private void showInterstitial(string appId);

    [DllImport("__Internal", EntryPoint = "showVideoRewarded")]
    extern static private void showVideoRewarded(string appId);

    [DllImport("__Internal", EntryPoint = "isBannerReady")]
    extern static private bool isBannerReady();

    [DllImport("__Internal", EntryPoint = "isInterstitialReady")]
    extern static private bool isInterstitialReady();

    [DllImport("__Internal", EntryPoint = "isRewardedVideoReady")]
    extern static private bool isRewardedVideoReady();

    [DllImport("__Internal", EntryPoint = "setLogging")]
    extern static private void setLogging(string status);

    [DllImport("__Internal", EntryPoint = "setUserConsent")]
    extern static private void setUserConsent(string consent);

    [DllImport("__Internal", EntryPoint = "initTest")]
    private static extern void initTest(string appId);

    public void HideBannerAd()
    {
    
    }

    public void SetUserConsent(bool consent){
        setUserConsent(consent ? "1" : "0");
    }

    #endregion
}

public class LCDMediationiOSDelegate : MonoBehaviour
{
    /// <summary>
    /// The object the static callbacks read; filled once by SetDelegate and never replaced.
    /// </summary>
    private static LCDMediationiOSDelegate sharedInstance = null;
    private LCDMediationDelegate mediationDelegate;

    [DllImport("__Internal", EntryPoint = "_RegisterOnInitialized")]
    private static extern void _RegisterOnInitialized(OnInitializedDelegate callback);

    [DllImport("__Internal", EntryPoint = "_RegisterOnMediationLoaded")]
    private static extern void _RegisterOnMediationLoaded(OnMediationLoadedDelegate callback);

    [DllImport("__Internal", EntryPoint = "_RegisterOnErroronClose")]
    private static extern void _RegisterOnErroronClose(OnErrorDelegate callback);

    [DllImport("__Internal", EntryPoint = "_RegisterOnClick")]
    private static extern void _RegisterOnClick(OnClickDelegate callback);

    [DllImport("__Internal", EntryPoint = "_RegisterOnClose")]
    private static extern void _RegisterOnClose(OnCloseDelegate callback);

    [DllImport("__Internal", EntryPoint = "_RegisterOnShow")]
    private static extern void _RegisterOnShow(OnShowDelegate callback);

    [DllImport("__Internal", EntryPoint = "_RegisterOnReward")]
    private static extern void _RegisterOnReward(OnRewardDelegate callback);

    /// <summary>
    /// Native code passes every value as a string, including numbers such as type, width and
    /// height.
    /// </summary>
    private delegate void OnClickDelegate(string type, string name, string extra);

    private delegate void OnCloseDelegate(string type, string name, string extra);

    private delegate void OnErrorDelegate(string type, string name, string extra);

    private delegate void OnInitializedDelegate(string state);

    private delegate void OnMediationLoadedDelegate(string name, string type, string extra);

    private delegate void OnRewardDelegate(string type, string name, string extra);

    private delegate void OnShowDelegate(string type, string name, string extra, string width, string height);

    public void SetDelegate(LCDMediationDelegate mDelegate)
    {
        // Only the first call creates the instance and sets its delegate; later calls leave both
        // unchanged.
        if (sharedInstance == null)
        {
            sharedInstance = new LCDMediationiOSDelegate();
            sharedInstance.mediationDelegate = mDelegate;
        }
    }

    /// <summary>
    /// MonoPInvokeCallback lets AOT compilation build a native entry point for this static method,
    /// which the Register functions need.
    /// </summary>
    [MonoPInvokeCallback(typeof(OnInitializedDelegate))]
    protected static void OnInitialized(string state)
    {

    }

    /// <summary>
    /// Here the type is the second argument, unlike the other callbacks where it comes first.
    /// int.Parse throws FormatException if it is not a whole number, and the result is cast to
    /// AdTypes without a range check.
    /// </summary>
    [MonoPInvokeCallback(typeof(OnMediationLoadedDelegate))]
    protected static void OnMediationLoaded(string name, string type, string extra)
    {
        sharedInstance.mediationDelegate.OnLoaded((LCDMain.AdTypes)int.Parse(type));
    }

    [MonoPInvokeCallback(typeof(OnErrorDelegate))]
    protected static void OnError(string type, string name, string extra)
    {
        // The native description is replaced by "error", and extra goes to the delegate's zone
        // argument.
        sharedInstance.mediationDelegate.OnError("error", (LCDMain.AdTypes)int.Parse(type), extra);
    }

    [MonoPInvokeCallback(typeof(OnCloseDelegate))]
    protected static void OnClose(string type, string name, string extra)
    {
        sharedInstance.mediationDelegate.OnClose((LCDMain.AdTypes)int.Parse(type),extra);

    }

    [MonoPInvokeCallback(typeof(OnClickDelegate))]
    protected static void OnClick(string type, string name, string extra)
    {
        sharedInstance.mediationDelegate.OnClick((LCDMain.AdTypes)int.Parse(type),extra);
    }

    [MonoPInvokeCallback(typeof(OnShowDelegate))]
    protected static void OnShow(string type, string name, string extra, string width, string height)
    {
        // width and height are not used.
        sharedInstance.mediationDelegate.OnShow((LCDMain.AdTypes)int.Parse(type),extra);
    }

    [MonoPInvokeCallback(typeof(OnRewardDelegate))]
    protected static void OnReward(string type, string name, string extra)
    {
        sharedInstance.mediationDelegate.OnReward((LCDMain.AdTypes)int.Parse(type),extra);
    }

    /// <summary>
    /// Each Register call gives native code a pointer to one static callback, so native events
    /// reach C# only after these calls. This sets mediationDelegate on this instance, while the
    /// callbacks read sharedInstance.
    /// </summary>
    public void RegisterDelegates(LCDMediationDelegate mDelegate)
    {
        mediationDelegate = mDelegate;
        _RegisterOnInitialized(OnInitialized);
        _RegisterOnMediationLoaded(OnMediationLoaded);
        _RegisterOnErroronClose(OnError);
        _RegisterOnClick(OnClick);
        _RegisterOnClose(OnClose);
        _RegisterOnShow(OnShow);
        _RegisterOnReward(OnReward);
    }
}
