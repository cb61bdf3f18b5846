/// <summary>
/// Contract for an ad mediation backend. InitLCDMediation takes the delegate that receives events,
/// and the show, readiness and hide calls cover interstitial, rewarded video and banner ads.
/// </summary>
public interface LCDMediationFactoryObject
{
	void InitLCDMediation (LCDMediationDelegate delegateObject);
	void ShowInterstitialAd (string placement);
	void ShowVideoRewardedAd (string placement);
	void ShowBannerAd (string placement);
	bool IsInterstitialReady();
	bool IsRewardedVideoReady();
	bool IsBannerReady();
	void SetLogging(bool status);
	void ShowTestSuite (string appId);
	void HideBannerAd();
	void SetUserConsent(bool consent);

}
