/*
 * Drives the game through the GameTest base class (Start, StartPlaying, Run with script commands
 * such as wait, click, pause and quit, and Scenes.Find), then checks the ad, reminder, analytics,
 * user-id and native-dialog services from outside. TapdaqShown is the shared probe: it listens to
 * Tapdaq's AdWillDisplay callback only while one action runs, so each assertion sees just the ads
 * that step showed. Several services keep process-wide state (TapdaqController.LockInterstitial,
 * the analytics hit list, the cached AlleTro.User, PlayerPrefs, the open native dialogs). Tests
 * therefore clear that state before they use it, or restore it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AdsServicesTests : GameTest
{
	// Ads displayed by the Tapdaq stand-in while action runs, as "type/tag".
	static List<string> TapdaqShown(Action action)
	{
		List<string> shown = new List<string>();
		// The list is captured by the lambda, so every display raised during action lands in this
		// call's own list.
		Action<Tapdaq.TDAdEvent> record = e => shown.Add(e.adType + "/" + e.tag);
		Tapdaq.TDCallbacks.AdWillDisplay += record;
		// The handler is removed in the finally block even when action throws, so a failed step
		// cannot keep recording into a later test's run.
		try { action(); }
		finally { Tapdaq.TDCallbacks.AdWillDisplay -= record; }
		return shown;
	}

	// The user as a new run of the program makes it (the class keeps one for the whole process).
	static AlleTro.User NewProcessUser()
	{
		// Setting the private static currentUser to null by reflection makes the following
		// Generate start with no user kept from an earlier test.
		typeof(AlleTro.User).GetField("currentUser", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return AlleTro.User.Generate();
	}

	static Camera Cam(string path) => Scenes.Find(path).GetComponent<Camera>();

	[Fact]
	public void InterstitialsShowAtTheirDelaysAndMoreAppsOpensFromItsButton()
	{
		// No ad appears in the first 2.5 s of play, and the start interstitial then appears in the
		// next second, between 2.5 and 3.5 s.
		Assert.Empty(TapdaqShown(() => StartPlaying(seconds: 2.5f)));
		// The scene waits 420 s before the second one; a shorter wait keeps the test quick.
		UnityEngine.Object.FindObjectOfType<TapdaqInterstitialLogic>().mainMenuInterstitialDelay = 5f;
		Assert.Equal(new[] { "INTERSTITIAL/start" }, TapdaqShown(() => Run("wait 1")));
		Assert.Empty(TapdaqShown(() => Run("wait 4")));
		// With the delay at 5 s, nothing shows for 4 s after the start ad and the main-menu one
		// comes in the following second.
		Assert.Equal(new[] { "INTERSTITIAL/main-menu" }, TapdaqShown(() => Run("wait 1")));
		Assert.Empty(TapdaqShown(() => Run("wait 10")));
		Assert.False(TapdaqController.ShowingInterstitial);
		const string moreApps = "UI Root/GameplayHUD/SceneButtons/MoreApps";
		Assert.Equal(new[] { "MORE_APPS/default" }, TapdaqShown(() => Run("click " + moreApps + "/MoreAppsButton")));
		// Hiding the scene buttons removes the MoreApps node outright (Find gives null), and
		// showing them brings the button back.
		HUDManager.SINGLETON.HideSceneButtons();
		Assert.Null(Scenes.Find(moreApps));
		HUDManager.SINGLETON.ShowSceneButtons();
		Assert.NotNull(Scenes.Find(moreApps + "/MoreAppsButton"));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void InterstitialWaitsWhileTheTutorialRunsTheMenuIsOpenOrTheyAreLocked()
	{
		// The first run's 10 s and the open Improvements menu both pass without an interstitial.
		Assert.Empty(TapdaqShown(() => Start(10f)));
		StartPlaying(seconds: 1f);
		Assert.Empty(TapdaqShown(() => Run("click UI Root/GameplayHUD/MenuButtons/ImprovementsButton", "wait 5")));
		// LockInterstitial is static, so it is reset in the finally block, or every later test
		// would start locked.
		TapdaqController.LockInterstitial = true;
		try { Assert.Empty(TapdaqShown(() => Run("click UI Root/GameplayHUD/Menu/CloseButton", "wait 2"))); }
		finally { TapdaqController.LockInterstitial = false; }
		// Once the lock is released, the held-back start interstitial appears within 0.1 s, so it
		// was delayed rather than dropped.
		Assert.Equal(new[] { "INTERSTITIAL/start" }, TapdaqShown(() => Run("wait 0.1")));
	}

	[Fact]
	public void BannerRequestedAtStartShrinksTheGameCameraOnly()
	{
		Start(3f);
		// Banner height as a fraction of the screen: 50 dp become pixels by dpi/160. For example,
		// at 320 dpi and a height of 1920 px that is 100 px, or about 0.052.
		float banner = 50f * Screen.dpi / 160f / Screen.height;
		Assert.True(Constants.GameplayInfo.BANNER_ACTIVE);
		// Only the game camera's viewport is lifted by the banner height and shortened by the same
		// amount.
		Assert.Equal(new Rect(0, banner, 1, 1 - banner), Cam("GameCamera").rect);
		Assert.Equal(new Rect(0, 0, 1, 1), Cam("UI Root/Camera").rect);
		Assert.Equal(new Rect(0, 0, 1, 1), Cam("BlackCamera").rect);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void HidingTheBannerRestoresTheCamerasAndShowingAgainReappliesItsHeight()
	{
		Start(3f);
		Rect withBanner = Cam("GameCamera").rect;
		HeyzapBannerAdsManager banner = UnityEngine.Object.FindObjectOfType<HeyzapBannerAdsManager>();
		// Each call toggles the banner, so the second call at 267 shows it again.
		banner.OnClickButtonBanner();
		Assert.False(Constants.GameplayInfo.BANNER_ACTIVE);
		Assert.Equal(new Rect(0, 0, 1, 1), Cam("GameCamera").rect);
		banner.OnClickButtonBanner();
		Assert.True(Constants.GameplayInfo.BANNER_ACTIVE);
		Assert.Equal(withBanner, Cam("GameCamera").rect);
	}

	[Fact]
	public void RemindersAreScheduledOnPauseAndCancelledOnReturn()
	{
		StartPlaying();
		Run("pause on");
		Assert.Single(LocalNotificationsServer.SINGLETON.Scheduled);
		Run("pause off");
		Assert.Empty(LocalNotificationsServer.SINGLETON.Scheduled);
	}

	[Fact]
	public void RemindersLeftFromTheLastSessionAreCancelledWhenTheGameStarts()
	{
		StartPlaying();
		// Quitting while paused leaves the scheduled reminder in place for the next start to
		// clear.
		Run("pause on", "quit");
		Assert.Single(LocalNotificationsServer.SINGLETON.Scheduled);
		StartPlaying();
		Assert.Empty(LocalNotificationsServer.SINGLETON.Scheduled);
	}

	[Fact]
	public void TrackedActionsAreReportedToAnalytics()
	{
		// The hit list belongs to a singleton, so it is emptied first to keep only this test's
		// hits.
		GoogleAnalyticsServer.SINGLETON.Hits.Clear();
		StartPlaying(progress => progress.PlayerMoneyQuantity = 1000);
		Run("click UI Root/GameplayHUD/MenuButtons/ImprovementsButton", "click UI Root/GameplayHUD/Menu/Panels/ImprovementsPanel/BuyButton",
			"click UI Root/GameplayHUD/Header/AchievementsButton", "wait 1", "click UI Root/GameplayHUD/Panels/AchievementsPanel/Window/CloseButton");
		Assert.Equal(new[] { "View(GAMEPLAY)", "BuyPickEvent(2)", "View(ACHIEVEMENTS)", "View(GAMEPLAY)" },
			GoogleAnalyticsServer.SINGLETON.Hits.Select(h => h.ToString()));
	}

	[Fact]
	public void UserIdIsGeneratedWithoutTestPrefixWhenTheBackendIsUnreachableAndKeptInPlayerPrefs()
	{
		Start();
		AlleTro.User user = NewProcessUser();
		Assert.Equal("", PlayerPrefs.GetString("UserId", ""));
		// The id comes from the backend's answer on another thread: saving does nothing until it is there.
		for (int i = 0; i < 500 && PlayerPrefs.GetString("UserId", "") == ""; i++)
		{
			// The loop polls at most 500 times with a 10 ms sleep, about 5 s, until the id arrives
			// and gets saved.
			user.SaveIdIfNeeded();
			System.Threading.Thread.Sleep(10);
		}
		// The id itself is the failure message, so a wrong value shows up in the test output.
		Assert.True(Guid.TryParse(user.Id, out _), user.Id);
		Start();
		Assert.Equal(user.Id, PlayerPrefs.GetString("UserId", ""));
		// A fresh user after the restart reads the same id back from PlayerPrefs.
		Assert.Equal(user.Id, NewProcessUser().Id);
	}

	[Fact]
	public void NativeDialogsReportTheAnswerGiven()
	{
		AndroidDialog.Open.Clear();
		AndroidMessage.Open.Clear();
		List<string> answers = new List<string>();
		AlleTro.Dialog.Create("Title", "Question?", "Yes", "No").OnComplete = yes => answers.Add("first " + yes);
		AlleTro.Dialog.Create("Title", "Question?", "Yes", "No").OnComplete = yes => answers.Add("second " + yes);
		AlleTro.Message.Create("Title", "Text").OnComplete = () => answers.Add("message");
		// The latest dialog is answered first: CLOSED reaches the second question as false, and
		// YES then reaches the first one.
		AndroidDialog.Answer(AndroidDialogResult.CLOSED);
		AndroidDialog.Answer(AndroidDialogResult.YES);
		AndroidMessage.Answer();
		Assert.Equal(new[] { "second False", "first True", "message" }, answers);
	}
}
