/*
 * Wraps the Tapdaq ad manager behind static members. Start initializes the ad manager, OnEnable
 * and OnDisable attach and detach its callbacks, and once the config loads it preloads more-apps
 * ads and the "start" and "main-menu" interstitials. Static flags track whether an interstitial is
 * on screen, whether showing is locked, and whether the more-apps button should be visible, so
 * other code can read and set them without a reference to this component.
 */
using System;
using UnityEngine;

public class TapdaqController : MonoBehaviour
{
    /// <summary>
    /// Holds the requested button visibility until a button is assigned.
    /// </summary>
    static bool shouldEnableMoreApps;
    static bool showingInterstitial;
    static bool lockInterstitial;

    private static GameObject showMoreAppsButton = null;

    /// <summary>
    /// The getter reports the button's real state, not the request. Setting true before any button
    /// exists still reads false until MoreAppsButton is assigned, and that setter then applies the
    /// stored true.
    /// </summary>
    public static bool MoreAppsEnabled
    {
        get
        {
            return showMoreAppsButton != null && showMoreAppsButton.activeSelf;
        }

        set
        {
            shouldEnableMoreApps = value;
            if (showMoreAppsButton != null)
            {
                showMoreAppsButton.SetActive(value);
            }
        }
    }

    public static GameObject MoreAppsButton
    {
        get { return showMoreAppsButton; }
        set
        {
            showMoreAppsButton = value;
            MoreAppsEnabled = shouldEnableMoreApps;
        }
    }
    public static bool ShowingInterstitial { get { return showingInterstitial; } }

    public static bool LockInterstitial
    {
        get { return lockInterstitial; }
        set
        {
            lockInterstitial = value;
            Debug.LogFormat("Tapdaq: Interstitial Lock: {0}", lockInterstitial);
        }
    }

    void Start()
    {
        // Hidden at start; only an available MORE_APPS ad turns the button on, and other ad types
        // are only logged.
        MoreAppsEnabled = false;

        Debug.Log("Tapdaq: Init");

        // Start AdManager
        Tapdaq.AdManager.Init();

        Debug.Log("Tapdaq: Init'ed");
    }

    void OnEnable()
    {
        // Initialise the delegates
        Tapdaq.TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;
        // Each handler added here is removed in OnDisable, so a disabled controller stops reacting
        // to callbacks.
        Tapdaq.TDCallbacks.AdAvailable += OnAdAvailable;
        Tapdaq.TDCallbacks.AdWillDisplay += OnInterstitialWillDisplay;
        Tapdaq.TDCallbacks.AdClosed += OnInterstitialClosed;
    }

    void OnDisable()
    {
        // Unload the delegates
        Tapdaq.TDCallbacks.TapdaqConfigLoaded -= OnTapdaqConfigLoaded;
        Tapdaq.TDCallbacks.AdAvailable -= OnAdAvailable;
        Tapdaq.TDCallbacks.AdWillDisplay -= OnInterstitialWillDisplay;
        Tapdaq.TDCallbacks.AdClosed -= OnInterstitialClosed;
    }

    void OnTapdaqConfigLoaded()
    {
        // Load more apps and interstitials when Tapdaq has loaded
        LoadMoreApps();
        Debug.Log("Tapdaq: ConfigLoaded");

        // Interstitials load only after the config exists, and these two tags are the only ones
        // preloaded here.
        LoadInterstitial("start");
        LoadInterstitial("main-menu");
    }

    void OnAdAvailable(Tapdaq.TDAdEvent e)
    {
        if (e.adType == "MORE_APPS")
        {
            MoreAppsEnabled = true;
            Debug.Log("-- Tapdaq Log -- More Apps is available. Tag = " + e.tag);
            Debug.Log("Is ready = " + Tapdaq.AdManager.IsMoreAppsReady());
        }
        Debug.Log("Tapdaq: AdAvailable (" + e.adType + ", " + e.tag + ")");
    }

    void OnInterstitialWillDisplay(Tapdaq.TDAdEvent e)
    {
        if (e.IsInterstitialEvent())
        {
            Debug.Log("Tapdaq: ShowingInterstitial");
            // Cleared only in OnInterstitialClosed, so ShowingInterstitial stays true for as long
            // as the ad is up.
            showingInterstitial = true;
        }

    }


    void OnInterstitialClosed(Tapdaq.TDAdEvent e)
    {
        if (e.IsInterstitialEvent())
        {
            Debug.Log("Tapdaq: ClosedInterstitial");

            // Set to false now
            showingInterstitial = false;

            // Exec delegate
            if (OnInterstitialClosedDelegate != null)
            {
                // The close delegate is one-shot: it is cleared before running, so callers must set
                // it again before each interstitial, and one it sets itself is kept.
                Action closed = OnInterstitialClosedDelegate;
                OnInterstitialClosedDelegate = null;
                closed();
            }
        }
    }

    static void LoadMoreApps()
    {

      Tapdaq.TDMoreAppsConfig config = new Tapdaq.TDMoreAppsConfig();

        Tapdaq.AdManager.LoadMoreAppsWithConfig(config);
    }

    public static void ShowMoreApps()
    {
        Tapdaq.AdManager.ShowMoreApps();
    }

    public static void LoadInterstitial(string tag)
    {
        Tapdaq.AdManager.LoadInterstitial(tag);
    }

    public static bool ShowInterstitial(string tag)
    {
        // The lock is checked before readiness. A true result only means the show was requested;
        // ShowingInterstitial becomes true later, through the display callback.
        if (!lockInterstitial && Tapdaq.AdManager.IsInterstitialReady(tag))
        {
            Tapdaq.AdManager.ShowInterstitial(tag);
            return true;
        }
        else
        {
            if (!lockInterstitial)
            {
                Debug.Log("Tapdaq not ready");
            }
            else
            {
                Debug.Log("Tapdaq locked");
            }
            return false;
        }
    }

    /// <summary>
    /// Plain assignment replaces an earlier action that has not yet run.
    /// </summary>
    public static Action OnInterstitialClosedDelegate;

}
