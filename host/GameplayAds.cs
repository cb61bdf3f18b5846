// The Gameplay scene's ads (see Gameplay.cs): the interstitial and more-apps wrappers, the banner manager and the cameras
// that it resizes around the banner.
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildAds()
	{
		Add<TapdaqController>(managers);
		TapdaqInterstitialLogic interstitials = Add<TapdaqInterstitialLogic>(managers);
		interstitials.startInterstitialDelay = 3f;
		interstitials.mainMenuInterstitialDelay = 420f;
		Add<HeyzapBannerAdsManager>(managers);

		// HUDManager hides and shows the more-apps button's parent with the other scene buttons.
		GameObject moreApps = Node("MoreAppsButton", Node("MoreApps", sceneButtons));
		Add<UIButton>(moreApps);
		Set(Add<TapdaqMoreApps>(moreApps), "moreAppsButton", moreApps);

		// The banner manager leaves the UI camera ("MainCamera") and the black backdrop ("BlackCamera") to the notch crop
		// and shrinks every other camera, the game's, by the banner height.
		Add<Camera>(Node("BlackCamera")).tag = "BlackCamera";
		Add<Camera>(Node("GameCamera"));
	}
}
