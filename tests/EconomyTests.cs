/*
 * Drives the Gameplay scene through host commands and checks money, bucks and labels as a player
 * would see them. Each test starts from a fresh save with Start or StartPlaying, which can edit
 * the saved progress before the first frames run. It then clicks, taps and waits, and reads labels
 * under the header and the menu panels. Label text is trimmed before it is compared. One test
 * relaunches on the same save folder to check that progress persists, and one checks the Money
 * type directly, without any scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The core economy (jobs 2-10, 42, 43, 46, 48) through the Gameplay scene that host builds.
public class EconomyTests : GameTest
{
	const string Header = "UI Root/GameplayHUD/Header/";
	const string Menu = "UI Root/GameplayHUD/Menu/Panels/";
	const string FirstInvestment = Menu + "InvestmentsPanel/Table/000Investment/";

	/// <summary>
	/// Returns null when the object is absent, which lets callers assert that a panel is gone;
	/// otherwise it returns the label text with surrounding whitespace trimmed, so assertions
	/// compare the bare amount.
	/// </summary>
	static string Text(string path) => Scenes.Find(path)?.GetComponent<UILabel>().text?.Trim();
	static string Money() => Text(Header + "CurrentMoney/CurrentMoneyLabel");

	/// <summary>
	/// Sets both totals outright, so bucks become 0 unless given, whatever the save held.
	/// </summary>
	static void Rich(GameProgressInfo progress, float money, int bucks = 0)
	{
		progress.PlayerMoneyQuantity = money;
		progress.PremiumCoinsQuantity = bucks;
	}

	[Fact]
	public void TapsEarnThePickValueAsCoinsFlyToTheHeader()
	{
		StartPlaying();
		// The wait lets the tapped coins reach the header. Three taps at the starting pick value
		// of 1 read as 3.
		Run("tap 3", "wait 2");
		Assert.Equal("3", Money());
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void BuyingThePickSpendsItsPriceAndRaisesTheTapValue()
	{
		StartPlaying(p => Rich(p, 150));
		// The pick costs 100 (see the refusal test: 20 in hand, 80 short). 150 − 100 leaves 50,
		// and one tap at level 2 brings it to 56, so that tap is worth 6.
		Run("click UI Root/GameplayHUD/MenuButtons/ImprovementsButton", "wait 1", "click " + Menu + "ImprovementsPanel/BuyButton", "wait 1", "tap", "wait 2");
		Assert.Equal("56", Money());
		Assert.Equal("v2 > v3", Text(Menu + "ImprovementsPanel/LevelLabel"));
	}

	[Fact]
	public void ThePickIsRefusedWhenMoneyIsShort()
	{
		StartPlaying(p => Rich(p, 20));
		Run("click UI Root/GameplayHUD/MenuButtons/ImprovementsButton", "wait 1", "click " + Menu + "ImprovementsPanel/BuyButton", "wait 1");
		Assert.Equal("20", Money());
		Assert.Equal("v1 > v2", Text(Menu + "ImprovementsPanel/LevelLabel"));
		// The regex allows one or more spaces before "more", so the spacing of the message doesn't
		// matter.
		Assert.Matches("You need 80 +more", Text("UI Root/GameplayHUD/NotEnoughMoneyPanel/DescriptionLabel"));
	}

	[Fact]
	public void AnInvestmentPaysEverySecondWhatItsLabelShows()
	{
		StartPlaying(p => Rich(p, 100));
		// 100 − 50 shows that the first investment costs 50; the half-second wait is enough to
		// update the quantity label.
		Run("click UI Root/GameplayHUD/MenuButtons/InvestmentsButton", "wait 1", "click " + FirstInvestment + "BuyButton", "wait 0.5");
		Assert.Equal("50", Money());
		Assert.Equal("x1", Text(FirstInvestment + "QuantityLabel"));
		Run("wait 10");
		Assert.Equal("2 /s", Text(Header + "AdditiveMoney/Label"));
		// At 2 per second over about ten seconds the balance grows from 50 toward 70; the range
		// absorbs tick timing around the waits.
		Assert.InRange(int.Parse(Money()), 66, 70);
	}

	[Fact]
	public void TheOfflineLevelCostsBucksAndIsRefusedWithoutThem()
	{
		// One buck, one investment and offline level 1. The first click spends that buck and shows
		// 40%; the second finds no bucks, keeps 40% and opens the not-enough-premium panel.
		StartPlaying(p => { Rich(p, 0, 1); p.InvestmentsSettings.InvestmentsInfo[0] = 1; p.InvestmentsSettings.InvestmentsLevel[0] = 1; });
		Run("click UI Root/GameplayHUD/MenuButtons/InvestmentsButton", "wait 1", "click " + FirstInvestment + "OfflineButton", "wait 1");
		Assert.Equal("40%", Text(FirstInvestment + "OfflineLabel"));
		Assert.Equal("0", Text(Header + "PremiumCoins/PremiumCoinQuantity"));
		Run("click " + FirstInvestment + "OfflineButton", "wait 1");
		Assert.Equal("40%", Text(FirstInvestment + "OfflineLabel"));
		Assert.True(Shown("UI Root/GameplayHUD/Panels/12NotEnoughPremiumPanel/DescriptionLabel"));
	}

	[Fact]
	public void ProgressComesBackAfterQuittingAndStartingAgain()
	{
		StartPlaying(p => Rich(p, 200, 7));
		// The commands end with focus off and quit; the money label is read before the relaunch,
		// to be compared after it.
		Run("click UI Root/GameplayHUD/MenuButtons/ImprovementsButton", "wait 1", "click " + Menu + "ImprovementsPanel/BuyButton",
			"click UI Root/GameplayHUD/MenuButtons/InvestmentsButton", "wait 1", "click " + FirstInvestment + "BuyButton", "wait 1", "focus off", "quit");
		string money = Money();
		// Start, unlike StartPlaying, applies no edits and doesn't force GameSaved, so everything
		// checked below comes from what was stored before quitting.
		Start();
		Assert.Equal(money, Money());
		Assert.Equal("7", Text(Header + "PremiumCoins/PremiumCoinQuantity"));
		Run("click UI Root/GameplayHUD/MenuButtons/InvestmentsButton", "wait 1");
		Assert.Equal("x1", Text(FirstInvestment + "QuantityLabel"));
		Run("click UI Root/GameplayHUD/MenuButtons/ImprovementsButton", "wait 1");
		Assert.Equal("v2 > v3", Text(Menu + "ImprovementsPanel/LevelLabel"));
	}

	[Fact]
	public void TheNewsPanelOpensOnceAfterAnUpdate()
	{
		// An older SavedVersion makes the news panel open, and the stored version is raised; the
		// second start in the same test sees the raised version and shows no panel.
		StartPlaying(p => PlayerPrefs.SetString("SavedVersion", "2.6.12"));
		Assert.True(Shown("UI Root/GameplayHUD/Panels/NewsPanel/Content"));
		Assert.Equal("2.6.13", PlayerPrefs.GetString("SavedVersion"));
		StartPlaying();
		Assert.False(Shown("UI Root/GameplayHUD/Panels/NewsPanel/Content"));
	}

	[Fact]
	public void OfflineEarningsAreOfferedOnReturnAndCreditedOnClose()
	{
		StartPlaying(p =>
		{
			p.InvestmentsSettings.InvestmentsInfo[0] = 10;
			p.InvestmentsSettings.InvestmentsLevel[0] = 5;
			// Ten of the first investment at level 5 were last paid two hours ago; the 7,200
			// seconds away yield 72.00 k, which is 10 per second.
			p.InvestmentsSettings.LastDate = p.InvestmentsSettings.InvestmentsDate[0] = DateTime.Now.AddHours(-2);
		});
		Run("click UI Root/GameplayHUD/SceneButtons/OfflineIncomeButton", "wait 1");
		Assert.Equal("72.00 k", Text("UI Root/GameplayHUD/Panels/OfflineEarningsPanel/Content/AmountLabel"));
		// Closing the panel credits the offer and removes the return button; the starting balance
		// is small enough that the header then starts with "72.".
		Run("click UI Root/GameplayHUD/Panels/OfflineEarningsPanel/Content/CloseButton", "wait 3");
		Assert.False(Shown("UI Root/GameplayHUD/SceneButtons/OfflineIncomeButton"));
		Assert.StartsWith("72.", Money());
	}

	[Fact]
	public void MoneyAddsPlainAmountsAtTheirOwnLevelAndComparesWithNull()
	{
		// A Money of 2 at level 1 is 2 × 1000 = 2000; adding a plain 500 gives 2500, shown as
		// "2.50 k", and subtracting gives 1500.
		Assert.Equal("2.50 k", (new Money(2f, 1) + 500f).Value);
		Assert.Equal("1.50 k", (new Money(2f, 1) - 500f).Value);
		// The equality operators are checked with a null operand on either side.
		Money none = null;
		Assert.True(none == null);
		Assert.True(new Money(1f, 0) != none);
	}

	[Fact]
	public void TheStatsButtonFillsTheTenStatLabels()
	{
		// Two days and three hours of open time read as 51h; the four taps feed the taps-this-game
		// value.
		StartPlaying(p => { p.StatsUserSettings.GameOpenTimeDays = 2; p.StatsUserSettings.GameOpenTimeHours = 3; });
		Run("tap 4", "click " + Header + "StatsButton", "wait 1");
		Assert.Equal("4", Text("UI Root/GameplayHUD/Panels/5StatsPanel/StatsLabels/3MinningTapsThisGameLabel/Value"));
		Assert.StartsWith("51h 0m", Text("UI Root/GameplayHUD/Panels/5StatsPanel/StatsLabels/10GameOpenTimeLabel/Value"));
		// A label ending in ": " has nothing after its caption, so exactly ten labels must carry a
		// value.
		Assert.Equal(10, Scenes.Labels("UI Root/GameplayHUD/Panels/5StatsPanel/StatsLabels").Count(l => !l.EndsWith(": ")));
	}

	[Fact]
	public void SleepModeStopsIncomeUntilATap()
	{
		// One investment and no taps: after about a minute idle the sleep window opens, and income
		// stops while it is shown.
		StartPlaying(p => p.InvestmentsSettings.InvestmentsInfo[0] = 1);
		Run("wait 62");
		Assert.True(Shown("UI Root/GameplayHUD/Panels/7SleepWindow/Content"));
		string asleep = Money();
		Run("wait 5");
		Assert.Equal(asleep, Money());
		Run("tap", "wait 3");
		Assert.False(Shown("UI Root/GameplayHUD/Panels/7SleepWindow/Content"));
		// The first tap closes the window, and income resumes above the frozen balance.
		Assert.True(int.Parse(Money()) > int.Parse(asleep));
	}

	[Fact]
	public void ANewGameRunsTheTutorialAndOnlyThenSaves()
	{
		// Start with no edits begins a new game, so the tutorial runs. Five info panels lead to
		// the first tap task.
		Start();
		const string next = "click UI Root/Tutorial/2InfoPanel/Background/NextButton";
		const string done = "click UI Root/Tutorial/4CompletePanel/Background/NextButton";
		for (int i = 0; i < 5; i++) Run(next, "wait 1");
		// Focus off and on happen mid-tutorial, yet the stored profile still holds zero money:
		// nothing is saved before the tutorial ends.
		Run("tap 50", "wait 3", "focus off", "focus on");
		Assert.Contains("<PlayerMoneyQuantity>0</PlayerMoneyQuantity>", PlayerPrefs.GetString("Profile"));
		Run(done, "wait 1");
		// Nine more info panels lead to the 100-coin task; the 50 earlier taps plus 60 more pass
		// it, and finishing the last panels marks the game saved in memory and in the stored
		// profile.
		for (int i = 0; i < 9; i++) Run(next, "wait 1");
		Assert.Equal("Count 100 coins.", Text("UI Root/Tutorial/3TaskPanel/Background/DescriptionLabel"));
		Run("tap 60", "wait 3", done, "wait 1", next, "wait 1");
		Assert.False(Shown("UI Root/Tutorial/2InfoPanel"));
		Assert.True(ProfileServer.SINGLETON.GameProgressInfo.GameSaved);
		Assert.Contains("<GameSaved>true</GameSaved>", PlayerPrefs.GetString("Profile"));
	}

	[Fact]
	public void ACompletedAchievementsCoinBonusGrowsEveryTap()
	{
		// Tier entry 24 completed five times: 20 taps give 21 rather than 20, and the stats bonus
		// label mentions 5.
		StartPlaying(p => p.InGameAchievementUserSettings.TierCompletionList[24] = 5);
		Run("tap 20", "wait 2", "click " + Header + "StatsButton");
		Assert.Equal("21", Money());
		Assert.Contains("5", Text("UI Root/GameplayHUD/Panels/5StatsPanel/StatsLabels/8TotalCoinsBonusLabel/Value"));
	}

	[Fact]
	public void ResettingAtLevel75KeepsBucksAndStoresTheResetBonus()
	{
		// Level 75 with 1000 money, 9 bucks and three investments. After the reset money is 0, the
		// 9 bucks stay, ResetBonus holds 0.3, the pick is back at v1 and its increase label ends
		// in "> 6".
		StartPlaying(p => { Rich(p, 1000, 9); p.PickMinerUserSettings.CurrentLevel = 75; p.InvestmentsSettings.InvestmentsInfo[0] = 3; });
		Run("click UI Root/GameplayHUD/MenuButtons/ImprovementsButton", "wait 1", "click " + Menu + "ImprovementsPanel/ResetButton", "wait 1",
			"click UI Root/GameplayHUD/ResetGamePanel/Content/ConfirmButton", "wait 0.5");
		Assert.Equal("0", Money());
		Assert.Equal("9", Text(Header + "PremiumCoins/PremiumCoinQuantity"));
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("ResetBonus"), 3);
		Assert.Equal(1, ProfileServer.SINGLETON.GameProgressInfo.ResetGameCount);
		Assert.Equal("v1 > v2", Text(Menu + "ImprovementsPanel/LevelLabel"));
		Assert.EndsWith(" > 6", Text(Menu + "ImprovementsPanel/IncreaseLabel"));
	}

	[Fact]
	public void TheResetIsRefusedBelowLevel75()
	{
		// At the default level the confirm only shows the reach-level label: money stays "1.00 k"
		// and the reset count stays 0.
		StartPlaying(p => Rich(p, 1000));
		Run("click UI Root/GameplayHUD/MenuButtons/ImprovementsButton", "wait 1", "click " + Menu + "ImprovementsPanel/ResetButton", "wait 1",
			"click UI Root/GameplayHUD/ResetGamePanel/Content/ConfirmButton", "wait 0.5");
		Assert.True(Shown("UI Root/GameplayHUD/ResetGamePanel/Content/ReachLevelLabel"));
		Assert.Equal("1.00 k", Money());
		Assert.Equal(0, ProfileServer.SINGLETON.GameProgressInfo.ResetGameCount);
	}
}
