/*
 * Exercises power-ups, cards, drone boxes, unboxed bucks, daily rewards, mail, tasks and
 * achievements. Some tests fire effects straight through PowerUpManager, and others drive the
 * panels with host commands. Play gives the player copies of the first investment, so there is
 * income, and amounts are compared as plain numbers via V. Several tests compute the same blast
 * unit: half of the base investment total plus the pick's increase value. Ranges on cash leave
 * room for income earned during waits. Tests that read the store's achievements or leaderboards
 * clear them first.
 */
using System;
using Constants;
using UnityEngine;
using Xunit;
using Kind = Constants.GameplayInfo.PowerUpTypes;

public class RewardsTests : GameTest
{
	/// <summary>
	/// Mail is the message table; its rows are named with numbered prefixes such as
	/// 00000MessageRow.
	/// </summary>
	const string Panels = "UI Root/GameplayHUD/Panels/", Mail = Panels + "MessagesPanel/Window/Clipping/Table/";
	const string Cards = Panels + "4CardsPanel/Content/2CardsPanel", Actions = Cards + "/ConsumiblePanel";

	static LevelManager Level => LevelManager.SINGLETON;
	/// <summary>
	/// Returns the piggy bank's current bucks from the HUD, compared before and after each video.
	/// </summary>
	static int Piggy => HUDManager.SINGLETON.GetCurrentBucksPiggyBank();
	/// <summary>
	/// Activates at the origin with both flags false; the duration defaults to 0 for effects that
	/// apply at once.
	/// </summary>
	static void Effect(Kind kind, float modifier, float duration = 0f) => PowerUpManager.SINGLETON.ActivateEffect(kind, Vector3.zero, modifier, false, false, duration);

	/// <summary>A returning player with three of the first investment (3/s income, piggy bank unlocked).</summary>
	void Play(Action<GameProgressInfo> edit = null, int investments = 3)
	{
		// The investment count is set before edit runs, so edit can change it too.
		StartPlaying(p => { p.InvestmentsSettings.InvestmentsInfo[0] = investments; edit?.Invoke(p); });
	}

	/// <summary>Plays, tapping now and then so that sleep mode stays away, until the card panel is dealt.</summary>
	void WaitForCards()
	{
		// At most 30 rounds of a tap then 20 seconds, about ten minutes; the taps keep the player
		// from going idle long enough for sleep mode.
		for (int i = 0; i < 30 && !Shown(Cards); i++) Run("tap", "wait 20");
		Assert.True(Shown(Cards));
	}

	/// <summary>Puts the given reward on the first card and picks it.</summary>
	void PickCard(int reward)
	{
		// Overwrites whatever power was dealt on the first card with an entry of the rewards
		// table, so the pick doesn't depend on dealing.
		Scenes.Find(Cards + "/Card0").GetComponent<Card>().CurrentPower = GameValues.RewardsInfo.Cards[reward];
		Run("click " + Cards + "/Card0", "wait 1");
		Assert.True(Shown(Actions + "/EffectLabel"));
	}

	[Fact]
	public void EachPowerUpKindHasItsEffect()
	{
		Play();
		InvestmentsManager investments = InvestmentsManager.SINGLETON;
		// income is the automatic income per second, used to bound what accrues during the waits.
		double income = V(investments.AutomaticTotalAmount), blast = (V(investments.BaseTotalAmount) + V(Level.PickMiner.CurrentIncreaseValue)) / 2;
		int bucks = Level.CurrentPremiumCoins;
		// 3 ordinary plus 2 unboxed bucks: the total rises by 5, and only the 2 count as unboxed.
		Effect(Kind.EarnPremiumCoin, 3);
		Effect(Kind.EarnPremiumUnboxedCoin, 2);
		Run("wait 2");
		Assert.Equal(bucks + 5, Level.CurrentPremiumCoins);
		Assert.Equal(2, Level.UnboxedPremiumCoins);
		foreach ((Kind kind, float modifier) in new[] { (Kind.MoneyBlast, 100f), (Kind.MoneyBlastMini, 40f) })
		{
			double before = Cash;
			Effect(kind, modifier);
			Run("wait 2");
			// A blast of modifier 100 must add at least 100 × blast, plus at most three seconds of
			// income.
			Assert.InRange(Cash - before, blast * modifier, blast * modifier + 3 * income);
		}
		double had = Cash;
		// Money is halved, give or take the income earned over the two-second wait.
		Effect(Kind.DecreaseMoney, 0.5f);
		Run("wait 2");
		Assert.InRange(Cash, had / 2, had / 2 + 3 * income);
		foreach ((Kind kind, float modifier) in new[] { (Kind.IncreaseInvestment, 3f), (Kind.DecreaseInvestment, 0.5f) })
		{
			// Income is multiplied at once and is back to normal once the five-second duration has
			// passed.
			Effect(kind, modifier, 5f);
			Assert.Equal(income * modifier, V(investments.AutomaticTotalAmount), 3);
			Run("wait 6");
			Assert.Equal(income, V(investments.AutomaticTotalAmount), 3);
		}
		ulong taps = StatsManager.SINGLETON.TapsThisGame;
		had = Cash;
		// 30 taps a second for five seconds is about 150 taps, checked within ±5. The cash gained
		// must beat six seconds of income plus 100, so the taps pay. After it ends, no further
		// taps are counted.
		Effect(Kind.AutoTap, 30, 5f);
		Assert.True(Level.TurboMiner);
		Run("wait 6");
		Assert.False(Level.TurboMiner);
		Assert.InRange(StatsManager.SINGLETON.TapsThisGame - taps, 145UL, 155UL);
		Assert.True(Cash - had > 6 * income + 100);
		taps = StatsManager.SINGLETON.TapsThisGame;
		Run("wait 2");
		Assert.Equal(taps, StatsManager.SINGLETON.TapsThisGame);
		// A second one while the first runs starts the time over, and runs it once.
		Effect(Kind.AutoTap, 30, 5f);
		Run("wait 2");
		Effect(Kind.AutoTap, 30, 5f);
		Run("wait 4");
		// Six seconds after the first auto-tap, four after the second, it still runs, so the
		// second restarted the duration; it ends within two more seconds.
		Assert.True(Level.TurboMiner);
		Run("wait 2");
		Assert.False(Level.TurboMiner);
		// One of the three investments is removed at once.
		Effect(Kind.LoseInvestment, 1);
		Assert.Equal(2, GameValues.InvestmentsInfo.InvList[0].CurrentQuantity);
		// A tap multiplier opens the ready/skip panel. Skip closes it so nothing runs into the
		// delivery checks.
		Effect(Kind.TapMultiplier, 50, 20f);
		Assert.True(Shown(Panels + "18ReadySkip/Content"));
		Run("click " + Panels + "18ReadySkip/Content/SkipButton");
		Effect(Kind.SpecialDelivery, 3);
		Assert.True(Level.SpecialDelivery);
		// Three boxes are asked for; the range allows one extra.
		Assert.InRange(Level.BoxesToDeliver, 3, 4);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void TapMultiplierRunsOnReadyForItsDurationAndNotOnSkip()
	{
		// No investments, so cash comes only from taps, worth 1 each.
		Play(investments: 0);
		const string ReadySkip = Panels + "18ReadySkip/";
		Effect(Kind.TapMultiplier, 50, 20f);
		Assert.Equal(ReadySkip + "DescriptionLabel: Taps x50 for 20 seconds\n", Run("show " + ReadySkip + "DescriptionLabel"));
		Run("wait 1", "click " + ReadySkip + "Content/ReadyButton", "tap", "wait 3");
		// One tap at x50 gives 50. The multiplier is still on 18 seconds in and off after 21, when
		// a tap adds just 1.
		Assert.Equal(50, Cash);
		Assert.Contains("50x", Run("show UI Root/GameplayHUD/Header/OverlayText"));
		Run("wait 15");
		Assert.True(Level.TapMultiplierActivated);
		Run("wait 3", "tap", "wait 3");
		Assert.Equal(51, Cash);
		Assert.False(Level.TapMultiplierActivated);
		Effect(Kind.TapMultiplier, 50, 20f);
		// Skip closes the panel without running the multiplier, so the next tap still adds only 1.
		Run("click " + ReadySkip + "Content/SkipButton", "wait 1", "tap", "wait 3");
		Assert.False(Shown(ReadySkip + "Content"));
		Assert.Equal(52, Cash);
	}

	[Fact]
	public void CardDealtOnItsTimerIsDoubledByAVideoWithThreePiggyBucks()
	{
		Play();
		WaitForCards();
		// Card 2 reads "Earn 5 bucks". The free video doubles it to +10 and adds 3 to the piggy
		// bank, then the card panel closes.
		int bucks = Level.CurrentPremiumCoins, piggy = Piggy;
		PickCard(2);
		Assert.Equal(Actions + "/EffectLabel: Earn 5 bucks\n", Run("show " + Actions + "/EffectLabel"));
		Run("click " + Actions + "/1FreeSkipButton", "wait 3");
		Assert.Equal(bucks + 10, Level.CurrentPremiumCoins);
		Assert.Equal(piggy + 3, Piggy);
		Assert.False(Shown(Cards));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void BadCardSkippedWithBucksIsRefusedWhenShortAndHasNoEffectWhenPaid()
	{
		Play(p => p.PremiumCoinsQuantity = 4);
		// OpenPanel deals the cards at once instead of waiting for their timer.
		Level.GetComponent<CardSelectionLauncher>().OpenPanel();
		PickCard(13);
		// Card 13's skip costs 10: with 4 bucks it is 6 short, charges nothing and leaves the
		// actions open. After 10 more the skip takes 14 back to 4 without lowering cash.
		Run("click " + Actions + "/0PremiumSkipButton", "wait 1");
		Assert.True(Shown(Panels + "12NotEnoughPremiumPanel/Content"));
		Assert.Contains("6", Run("show " + Panels + "12NotEnoughPremiumPanel/DescriptionLabel"));
		Assert.Equal(4, Level.CurrentPremiumCoins);
		Assert.True(Shown(Actions));
		Level.AddPremiumCoin(10);
		double money = Cash;
		Run("click " + Actions + "/0PremiumSkipButton", "wait 3");
		Assert.Equal(4, Level.CurrentPremiumCoins);
		Assert.True(Cash >= money);
		Assert.False(Shown(Cards));
	}

	[Fact]
	public void CardVideoWithoutConnectionOpensTheNoVideoPanel()
	{
		Play();
		Level.GetComponent<CardSelectionLauncher>().OpenPanel();
		PickCard(0);
		// The connection is removed before the video is asked for, so the no-video panel opens
		// over the still-open card actions.
		Application.internetReachability = NetworkReachability.NotReachable;
		Run("click " + Actions + "/1FreeSkipButton", "wait 1");
		Assert.True(Shown(Panels + "NoVideoPanel/Content"));
		Assert.True(Shown(Actions));
	}

	[Fact]
	public void HeldDroneBoxOpensAndCountsForTheTaskAndTheLeaderboard()
	{
		UnityEngine.Random.InitState(1);
		OnlineStoreServicesServer.SINGLETON.Leaderboards.Clear();
		// A box-opening task with a target of 1 and a reward of 2 bucks; the seed and the cleared
		// leaderboards make the box and the counts predictable.
		Play(p => p.TaskUserSettings = new TaskUserSettings { CurrentTaskType = (int)TaskInfo.TaskType.BoxOpened, TargetNumber = 1, RemainingNumber = 1,
			RewardType = (int)Kind.EarnPremiumCoin, RewardValue = 2 });
		Dron dron = Scenes.Find("UI Root/GameplayHUD/SceneButtons/5Dron").GetComponent<Dron>();
		// Waits up to 30 seconds for the drone to appear.
		for (int i = 0; i < 30 && !dron.Showing; i++) Run("wait 1");
		// Clicking the drone's box drops a box that asks to be held; holding it for two seconds
		// opens it.
		Assert.Equal("UI Root/GameplayHUD/SceneButtons/Box/NameLabel: Press and hold\n",
			Run("click UI Root/GameplayHUD/SceneButtons/5Dron/Box", "wait 3", "show UI Root/GameplayHUD/SceneButtons/Box"));
		Run("hold UI Root/GameplayHUD/SceneButtons/Box 2");
		// The single opening is counted in stats, completes the task and reaches the BoxesOpened
		// leaderboard.
		Assert.Equal(1, StatsManager.SINGLETON.BoxesOpened);
		Assert.True(TaskManager.SINGLETON.IsTaskCompleted);
		Assert.Equal(1, OnlineStoreServicesServer.SINGLETON.Leaderboards["BoxesOpened"]);
		Assert.True(Shown("UI Root/GameplayHUD/SceneButtons/5Dron/Box"));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void SpecialDeliveryDropsAndOpensItsBoxesByItselfThenEnds()
	{
		Play();
		Effect(Kind.SpecialDelivery, 3);
		// A tap multiplier box stops the drone while its ready/skip panel is open; Skip lets it fly on.
		Effect(Kind.TapMultiplier, 50, 20f);
		Assert.True(Level.DronDisabled);
		Run("click " + Panels + "18ReadySkip/Content/SkipButton");
		Assert.False(Level.DronDisabled);
		// A tap each second, for at most two minutes, keeps the player active until the delivery
		// ends; all three boxes are opened by the game.
		for (int i = 0; i < 120 && Level.SpecialDelivery; i++) Run("tap", "wait 1");
		Assert.False(Level.SpecialDelivery);
		Assert.Equal(3, StatsManager.SINGLETON.BoxesOpened);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void UnboxedBucksStopAtTheDailyCapAndRenewADayLater()
	{
		// 23 unboxed bucks today, the last an hour ago: 5 more stop at the cap of 25. Only 2 are
		// paid, and a second 5 adds nothing.
		Play(p => p.UnboxedPremiumUserSettings = new UnboxedPremiumUserSettings { UnboxedCoins = 23, LastUnboxedDate = DateTime.Now.AddHours(-1) });
		int bucks = Level.CurrentPremiumCoins;
		Effect(Kind.EarnPremiumUnboxedCoin, 5);
		Assert.Equal("UI Root/UnboxedPremiumLabel: Bucks from boxes today: 25/25\n", Run("show UI Root/UnboxedPremiumLabel"));
		Effect(Kind.EarnPremiumUnboxedCoin, 5);
		Run("wait 3");
		Assert.Equal(bucks + 2, Level.CurrentPremiumCoins);
		Assert.False(Level.CanUnboxPremiumCoin());
		// The same full count dated 25 hours back resets to 0, and unboxing is allowed again.
		Play(p => p.UnboxedPremiumUserSettings = new UnboxedPremiumUserSettings { UnboxedCoins = 25, LastUnboxedDate = DateTime.Now.AddHours(-25) });
		Assert.Equal(0, Level.UnboxedPremiumCoins);
		Assert.True(Level.CanUnboxPremiumCoin());
	}

	[Fact]
	public void UnboxedAndBoxedBucksAreDoubledOnceWithTheDoubleBucksPurchase()
	{
		Play();
		// With the double multiplier, 3 unboxed plus 5 boxed give 16 = (3 + 5) × 2, while the
		// unboxed counter keeps the undoubled 3.
		Level.PremiumDoubleMultiplier = 2;
		Effect(Kind.EarnPremiumUnboxedCoin, 3);
		Effect(Kind.EarnPremiumCoin, 5);
		Run("wait 3");
		Assert.Equal(16, Level.CurrentPremiumCoins);
		Assert.Equal(3, Level.UnboxedPremiumCoins);
	}

	[Fact]
	public void DailyRewardClaimedADayLaterPaysItsBucksOnce()
	{
		// Reward 1, last claimed 30 hours ago: the panel opens with Reward1 fully opaque; claiming
		// pays 4 bucks and moves on to reward 2.
		Play(p => p.DailyRewardSettings = new DailyRewardSettings { NumReward = 1, LastTimeDailyReward = DateTime.Now.AddHours(-30) });
		Assert.True(Shown(Panels + "24DailyRewardPanel/Content"));
		Assert.Equal(1f, Scenes.Find(Panels + "24DailyRewardPanel/Reward1").GetComponent<UISprite>().alpha);
		int bucks = Level.CurrentPremiumCoins;
		Run("click " + Panels + "24DailyRewardPanel/Content/ClaimButton", "wait 3");
		Assert.Equal(bucks + 4, Level.CurrentPremiumCoins);
		Assert.Equal(2, ProfileServer.SINGLETON.GameProgressInfo.DailyRewardSettings.NumReward);
		Assert.False(Shown(Panels + "24DailyRewardPanel/Content"));
	}

	[Theory]
	[InlineData(10, 3)]
	[InlineData(50, 0)]
	public void DailyRewardWaitsADayAndStartsOverAfterTwo(int hours, int next)
	{
		// 10 hours is under a day, so there is no panel and the count stays 3; 50 hours is over
		// two days, so there is no panel and the count starts over at 0.
		Play(p => p.DailyRewardSettings = new DailyRewardSettings { NumReward = 3, LastTimeDailyReward = DateTime.Now.AddHours(-hours) });
		Assert.False(Shown(Panels + "24DailyRewardPanel/Content"));
		Assert.Equal(next, ProfileServer.SINGLETON.GameProgressInfo.DailyRewardSettings.NumReward);
	}

	[Fact]
	public void FirstMailUnlockedByAnAdIsClaimedForItsBucks()
	{
		Play();
		const string Row = Mail + "00002MessageRow/", Multiply = Panels + "MultiplyPowerUpPanel/Content/";
		// Three mails are waiting out of five. The ad-locked row 00002 has no claim until its
		// video is watched; claiming it offers x2, which pays 15 bucks, drops the badge to 2,
		// removes the row and closes the window.
		Assert.Equal("UI Root/GameplayHUD/SceneButtons/MessagesButton/Badge/Count: 3\n", Run("show UI Root/GameplayHUD/SceneButtons/MessagesButton/Badge"));
		Assert.Contains("HeaderLabel: Mail 3/5", Run("click UI Root/GameplayHUD/SceneButtons/MessagesButton", "wait 1", "show " + Panels + "MessagesPanel"));
		Assert.False(Shown(Row + "Read/ClaimButton"));
		Run("click " + Row + "Unread/WatchButton", "wait 2");
		int bucks = Level.CurrentPremiumCoins;
		Assert.Contains("MultiplierLabel: x2", Run("click " + Row + "Read/ClaimButton", "wait 1", "show " + Multiply + "MultiplierLabel"));
		Run("click " + Multiply + "ClaimButton", "wait 3");
		Assert.Equal(bucks + 15, Level.CurrentPremiumCoins);
		Assert.Equal("UI Root/GameplayHUD/SceneButtons/MessagesButton/Badge/Count: 2\n", Run("show UI Root/GameplayHUD/SceneButtons/MessagesButton/Badge"));
		Assert.Null(Scenes.Find(Mail + "00002MessageRow"));
		Assert.False(Shown(Panels + "MessagesPanel/Window"));
	}

	[Fact]
	public void InboxRefillsToFiveAfterTwoHoursAndHoldsNoMore()
	{
		// With first mails done, three hours since the last mail refill the inbox to 5, and 200
		// more seconds don't raise it. One hour adds none, so there is no badge.
		Play(p => { PlayerPrefs.SetInt("FirstMails", 1); PlayerPrefs.SetString("LastMailDate", DateTime.Now.AddHours(-3).ToString()); });
		Assert.Contains("Count: 5", Run("show UI Root/GameplayHUD/SceneButtons/MessagesButton/Badge"));
		Run("wait 200");
		Assert.Contains("Count: 5", Run("show UI Root/GameplayHUD/SceneButtons/MessagesButton/Badge"));
		Play(p => { PlayerPrefs.SetInt("FirstMails", 1); PlayerPrefs.SetString("LastMailDate", DateTime.Now.AddHours(-1).ToString()); });
		Assert.False(Shown("UI Root/GameplayHUD/SceneButtons/MessagesButton/Badge"));
	}

	/// <summary>
	/// A task to tap three times that pays 2 bucks.
	/// </summary>
	static void TapTask(GameProgressInfo p) => p.TaskUserSettings = new TaskUserSettings { CurrentTaskType = (int)TaskInfo.TaskType.TapCount,
		TargetNumber = 3, RemainingNumber = 3, RewardType = (int)Kind.EarnPremiumCoin, RewardValue = 2 };

	[Fact]
	public void CompletedTaskShowsItsPopupAndPaysOnClaimThenANewTaskStarts()
	{
		const string Tasks = "UI Root/GameplayHUD/Menu/Panels/TasksPanel/";
		Play(TapTask);
		Assert.Equal("UI Root/GameplayHUD/TaskLabel/Label: Tap 3 times (0/3)\n", Run("show UI Root/GameplayHUD/TaskLabel"));
		Assert.False(Shown("UI Root/GameplayHUD/Header/TasksBadge"));
		// Three taps complete it: the task popup shows and the header badge appears.
		Assert.Contains("DescriptionLabel: Tap 3 times", Run("tap 3", "wait 1", "show " + Panels + "TaskPopup"));
		Assert.True(Shown("UI Root/GameplayHUD/Header/TasksBadge"));
		int bucks = Level.CurrentPremiumCoins;
		Run("click UI Root/GameplayHUD/MenuButtons/TasksButton", "wait 1", "click " + Tasks + "ClaimButton", "wait 3");
		Assert.Equal(bucks + 2, Level.CurrentPremiumCoins);
		Assert.Equal(1, StatsManager.SINGLETON.TasksCompleted);
		Assert.NotEqual(TaskInfo.TaskType.TapCount, TaskManager.SINGLETON.CurrentTaskType);
		Assert.False(TaskManager.SINGLETON.IsTaskCompleted);
		// A new task has started and isn't completed, so a second claim pays nothing.
		Run("click " + Tasks + "ClaimButton", "wait 3");
		Assert.Equal(bucks + 2, Level.CurrentPremiumCoins);

		// A saved money blast task pays its blast as it was dealt, without the 5% coin bonus.
		Play(p => { p.TaskUserSettings = new TaskUserSettings { CurrentTaskType = (int)TaskInfo.TaskType.TapCount, TargetNumber = 1, RemainingNumber = 0,
			IsTaskCompleted = true, RewardType = (int)Kind.MoneyBlast, RewardValue = 1000 }; p.InGameAchievementUserSettings.TierCompletionList[24] = 5; });
		InvestmentsManager investments = InvestmentsManager.SINGLETON;
		// The saved reward is 1000 × the blast unit; the range adds five seconds of income for the
		// wait.
		double blast = (V(investments.BaseTotalAmount) + V(Level.PickMiner.CurrentIncreaseValue)) / 2 * 1000, had = Cash;
		Run("click UI Root/GameplayHUD/MenuButtons/TasksButton", "wait 1", "click " + Tasks + "ClaimButton", "wait 3");
		Assert.InRange(Cash - had, blast, blast + 5 * V(investments.AutomaticTotalAmount));
	}

	[Fact]
	public void ReachedAchievementTierPopsUpAndPaysOneTierPerClaim()
	{
		const string Row = Panels + "AchievementsPanel/Window/Table/031AchievementRow/";
		// 24 bucks earned plus 3 more cross the Bucks collector tier: a popup appears and row 031
		// offers 2 bucks.
		Play(p => p.StatsUserSettings.PremiumEarned = 24);
		Effect(Kind.EarnPremiumCoin, 3);
		Assert.Contains("TitleLabel: Bucks collector", Run("wait 2", "show " + Panels + "AchievementPopup"));
		int bucks = Level.CurrentPremiumCoins;
		Assert.Contains("BucksLabel: 2", Run("click UI Root/GameplayHUD/Header/AchievementsButton", "wait 1", "show " + Row + "ClaimButton"));
		// Clicking claim twice pays only one tier: +2 in total, TierViewed becomes 1 and the
		// button turns disabled.
		Run("click " + Row + "ClaimButton", "wait 3", "click " + Row + "ClaimButton", "wait 3");
		Assert.Equal(bucks + 2, Level.CurrentPremiumCoins);
		Assert.Equal(1, InGameAchievementManager.SINGLETON.AchievementList[30].TierViewed);
		Assert.False(Scenes.Find(Row + "ClaimButton").GetComponent<UIButton>().isEnabled);
		// Reopened while it still slides out, the panel stays open.
		Run("click " + Panels + "AchievementsPanel/Window/CloseButton", "wait 0.1", "click UI Root/GameplayHUD/Header/AchievementsButton", "wait 1");
		Assert.True(Shown(Row + "ClaimButton"));
	}

	[Fact]
	public void FastTapsUnlockTheStoreAchievementAndTasksReachTheLeaderboards()
	{
		OnlineStoreServicesServer.SINGLETON.UnlockedAchievements.Clear();
		OnlineStoreServicesServer.SINGLETON.Leaderboards.Clear();
		Play(TapTask);
		// 45 quick taps unlock the store's fast-tap achievement, and completing the tap task is
		// reported as 1 task; the taps leaderboard reads 45 after a minute's wait.
		Run("tap 45", "wait 2");
		Assert.Equal(new[] { "achievement_tap_really_fast" }, OnlineStoreServicesServer.SINGLETON.UnlockedAchievements);
		Assert.Equal(1, OnlineStoreServicesServer.SINGLETON.Leaderboards["TasksCompleted"]);
		Run("wait 60");
		Assert.Equal(45, OnlineStoreServicesServer.SINGLETON.Leaderboards["TapsGlobal"]);
	}

	[Fact]
	public void InterstitialAndRewardedVideoRewardThroughTheMediation()
	{
		const string Row = Mail + "00000MessageRow/", Confirm = Panels + "ConfirmPowerUpPanel/Content/";
		// With first mails not done, row 00000 is open. Its video adds 3 to the piggy bank, and
		// the multiply video then offers x10 boxes, so a special delivery of 10 or 11 boxes
		// starts.
		Play(p => PlayerPrefs.SetInt("FirstMails", 0));
		int piggy = Piggy;
		Run("click UI Root/GameplayHUD/SceneButtons/MessagesButton", "wait 1", "click " + Row + "Unread/WatchButton", "wait 2");
		Assert.Equal(piggy + 3, Piggy);
		Run("click " + Row + "Read/ClaimButton", "wait 1", "click " + Panels + "MultiplyPowerUpPanel/Content/WatchButton", "wait 2");
		Assert.Equal(Confirm + "DirectEffect/Label: [00FF00]x10[-]\n", Run("show " + Confirm + "DirectEffect"));
		Run("click " + Confirm + "ClaimButton", "wait 1");
		Assert.True(Level.SpecialDelivery);
		Assert.InRange(Level.BoxesToDeliver, 10, 11);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void TheMediationStillServesAdsWhenItsTestSuiteWasAskedForFirst()
	{
		const string Row = Mail + "00000MessageRow/";
		// first asks for the mediation's test suite in the new process before the scenes start; a
		// rewarded video must still play and add 3 to the piggy bank.
		StartPlaying(p => { p.InvestmentsSettings.InvestmentsInfo[0] = 3; PlayerPrefs.SetInt("FirstMails", 0); }, first: () => LCDMain.InitTest("app"));
		int piggy = Piggy;
		Run("click UI Root/GameplayHUD/SceneButtons/MessagesButton", "wait 1", "click " + Row + "Unread/WatchButton", "wait 2");
		Assert.Equal(piggy + 3, Piggy);
		Assert.Empty(PlayerLoop.Exceptions);
	}
}
