/*
 * Shows and hides a banner ad, and shrinks the game cameras' viewports so the banner does not
 * cover the scene. Start registers the component with HeyzapServer and requests the banner one
 * second later. Showing the banner sets the static BannerRect and IsShowed state and reapplies the
 * last measured banner rect. The banner-shown callback only sets a flag; Update picks it up on the
 * next frame, measures the banner height in pixels and passes it to ChangeCamerasRect.
 * ChangeCamerasRect converts that height to a viewport fraction and then refreshes the NGUI root
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeyzapBannerAdsManager : MonoBehaviour {
    private const string BLACK_CAMERA_TAG = "BlackCamera";
    private const string MAIN_CAMERA_TAG = "MainCamera";
    [SerializeField]
    private string androidAdUnitId;
    [SerializeField]
    private string iOSAdUnitId;
    [SerializeField]
    private float bannerHeightPhone = 50;
    [SerializeField]
    private float bannerHeightTablet = 90;
    [SerializeField]
    private Camera[] cams;

    public static Rect BannerRect { get; private set; }
    public static bool IsShowed { get; private set; }

    private static Rect lastBannerRect;
    /// <summary>
    /// OnBannerShowHandler sets this and Update clears it, so the banner-loaded work runs inside
    /// Update instead of in the handler's caller.
    /// </summary>
    private bool onShowActive = false;

    // Use this for initialization
    public void Start()
    {
        HeyzapServer.SINGLETON.HeyzapBannerAdsManager = this;
        StartCoroutine(DelayedShowBanner());
    }

    // Update is called once per frame
    void Update () {
        if(onShowActive)
        {
            OnBannerShow();
            onShowActive = false;
        }
    }

    IEnumerator DelayedShowBanner()
    {
        yield return new WaitForSeconds(1f);

        RequestBanner();
    }

    public void OnBannerShowHandler()
    {
        onShowActive = true;
    }

    public void OnBannerShow()
    {
        Debug.Log("Banner Ads Server: Banner Loaded");

        Rect bannerRect;
        if (isTablet())
        {
            // Heights are density-independent units scaled by dpi/160. For example, 50 at 320 dpi
            // gives a rect 100 pixels tall.
            bannerRect = new Rect(0, 0, 0, bannerHeightTablet * (Screen.dpi / 160f));
            BannerRect = bannerRect;  
            lastBannerRect = bannerRect;
        }
        else
        {
            bannerRect = new Rect(0, 0, 0, bannerHeightPhone * (Screen.dpi / 160f));
            BannerRect = bannerRect;
            lastBannerRect = bannerRect;
        }

        ChangeCamerasRect(BannerRect);
    }

    public void ShowHeyzapBannerAd()
	  {
        Debug.Log("AdsServer: Heyzap Banner");
				Constants.GameplayInfo.BANNER_ACTIVE = true;
				LCDMain.ShowBannerAd("banner");

        // The saved rect is restored only on a change from hidden to shown, so repeated show calls
        // do not lay out the cameras again.
        if (!IsShowed)
        {
            BannerRect = lastBannerRect;
            ChangeCamerasRect(BannerRect);
        }

        IsShowed = true;
    }

    public void HideHeyzapBannerAd()
	  {
				Constants.GameplayInfo.BANNER_ACTIVE = false;
				BannerRect = new Rect();
				ChangeCamerasRect(BannerRect);

        IsShowed = false;
				LCDMain.HideBanner();
    }

    public void ChangeCamerasRect(Rect rect)
    {
        cams = Camera.allCameras;

        Rect mainCamRect;
        Rect blackCamRect;

        float iphoneXPropHeightSize = iPhoneXUIFit.VCropSize;

        // A negative height means the height should be measured here. The method calls itself once
        // with the computed phone or tablet height.
        if (rect.height < 0)
        {
            if (isTablet())
            {
                ChangeCamerasRect(new Rect(0, 0, 0, bannerHeightTablet * (Screen.dpi / 160f)));
            }
            else
            {
                ChangeCamerasRect(new Rect(0, 0, 0, bannerHeightPhone * (Screen.dpi / 160f)));
            }
            return;
        }
        else if (rect.height == 0f)
        {
            mainCamRect = new Rect(0, iphoneXPropHeightSize * 0.5f, 1, 1 - iphoneXPropHeightSize);
            blackCamRect = new Rect(0, iphoneXPropHeightSize * 0.5f, 1, 1 - iphoneXPropHeightSize);
        }
        else
        {
            Debug.Log("AdsServer: Banner " + rect.height);

            // This turns pixels into a viewport fraction. For example, 100 px on a 2000 px screen
            // gives 0.05, and the main camera starts at 0.05 unless the iPhone X half-crop is
            // larger.
            float proportionHeightSize = rect.height / Screen.height;

            float newMainCamY = Mathf.Max(proportionHeightSize, iphoneXPropHeightSize * 0.5f);
            mainCamRect = new Rect(0, newMainCamY, 1, 1 - newMainCamY - iphoneXPropHeightSize * 0.5f);

            blackCamRect = new Rect(0, iphoneXPropHeightSize * 0.5f, 1, 1 - iphoneXPropHeightSize);

            Debug.Log("New y-axis height of cameras: " + mainCamRect.y);
        }

        Debug.Log("AdsServer: Cams " + cams.Length);
        for (int i = 0; i < cams.Length; i++)
        {
            // Cameras tagged MainCamera get the full-height cropped rect, cameras tagged
            // BlackCamera are left alone, and every other camera is moved up above the banner.
            if (cams[i].CompareTag(MAIN_CAMERA_TAG))
            {
                cams[i].rect = blackCamRect;
            }
            else if (!cams[i].CompareTag(BLACK_CAMERA_TAG))
            {
							cams[i].rect = mainCamRect;
							Debug.Log("AdsServer: Banner " + cams[i].name);
            }
        }

        Debug.Log("AdsServer: Cams Rect ");
        Debug.Log(mainCamRect);
        Debug.Log(blackCamRect);

        Debug.Log("AdsSever: Refresh NGUI panels");
        UIRoot uiRoot = FindObjectOfType<UIRoot>();
        if (uiRoot)
        {
            UIPanel panel = uiRoot.GetComponent<UIPanel>();
            panel.Refresh();
        }
    }

    public bool isTablet()
    {
        // A diagonal of at least 6.5 inches counts as a tablet.
        float horizontalInches = Screen.width / Screen.dpi;
        float verticalInches = Screen.height / Screen.dpi;

        float screenInches = Mathf.Sqrt(Mathf.Pow(horizontalInches, 2) + Mathf.Pow(verticalInches, 2));

        // For example, 1080x1920 at 400 dpi is 2.7 by 4.8 inches, about 5.5 inches diagonally, so
        // it counts as a phone.
        return screenInches >= 6.5f;
    }

    /// <summary>
    /// Switches between the hide and show paths depending on IsShowed.
    /// </summary>
    public void OnClickButtonBanner()
    {
        if (IsShowed)
        {
            HideHeyzapBannerAd();
        }
        else
        {
            ShowHeyzapBannerAd();
        }
    }

    private void RequestBanner()
    {
        ShowHeyzapBannerAd();
    }
}
