// The casino (jobs 21 and 22): the full-screen slot machine's free, standard and premium spins, and the classic pair of
// machines with their win panel.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CasinoTests : GameTest
{
	const string Machine = "UI Root/GameplayHUD/Panels/SlotsTabFull/Content/";
	const string Classic = "UI Root/GameplayHUD/Menu/Panels/SlotsPanel/ClassicSlots/";
	const string Badge = "UI Root/GameplayHUD/Header/CasinoBadge";
	const string NotEnough = "UI Root/GameplayHUD/Panels/12NotEnoughPremiumPanel";

	/// <summary>Opens the menu's casino panel and, when given, one of its machines ("StandardSlotButton" or "PremiumSlotButton").</summary>
	static void OpenCasino(string machine = null)
	{
		Run("click UI Root/GameplayHUD/MenuButtons/SlotsButton", "wait 1");
		// With no machine given, the test stays on the slots panel that holds the classic pair,
		// which the classic tests need.
		if (machine != null) Run("click UI Root/GameplayHUD/Menu/Panels/SlotsPanel/" + machine, "wait 1");
	}

	/// <summary>
	/// Unlike Text, this has no guard for a missing object, so it is only used on buttons the test
	/// expects to exist.
	/// </summary>
	static bool Enabled(string path) => Scenes.Find(path).GetComponent<UIButton>().isEnabled;
	/// <summary>
	/// Returns null for a path Scenes.Find doesn't resolve; the tests use that to check that a
	/// label or panel has gone.
	/// </summary>
	static string Text(string path) => Scenes.Find(path)?.GetComponent<UILabel>().text;
	/// <summary>
	/// Only exceptions whose text mentions Slots fail these tests; faults elsewhere in the game are
	/// left to other tests.
	/// </summary>
	static void NoCasinoFaults() => Assert.DoesNotContain(PlayerLoop.Exceptions, e => e.ToString().Contains("Slots"));

	[Fact]
	public void TheFreeSpinComesAfterItsTimerAndGivesItsPrize()
	{
		// The free-spin timer is three hours long (see the 01:59 and 02:59 readings below), so a
		// spin four hours ago makes one due and the header badge shows at start.
		StartPlaying(p => p.CasinoUserSettings.LastFreeSpinDate = DateTime.Now.AddHours(-4));
		Assert.NotNull(Scenes.Find(Badge));
		OpenCasino("StandardSlotButton");
		// Seeding Unity's generator right before the spin fixes the reward; with this seed the
		// checked label is an investments boost.
		UnityEngine.Random.InitState(2);
		Run("click " + Machine + "FreeSpinButton", "wait 4");
		Assert.Equal("Investments x18 for 5:00", Text(Machine + "RewardDescription"));
		// Dismissing the reward applies it, so the investment boost is running afterwards and the
		// badge is gone.
		Run("click " + Machine + "Background", "wait 1");
		Assert.True(PowerUpManager.SINGLETON.IncreaseInvestmentDurationLeft > 0);
		Assert.Null(Scenes.Find(Badge));
		// The spin stamps its time into the profile; one minute covers the spin and the waits.
		Assert.InRange(DateTime.Now - ProfileServer.SINGLETON.GameProgressInfo.CasinoUserSettings.LastFreeSpinDate, TimeSpan.Zero, TimeSpan.FromMinutes(1));
		// A fresh three-hour timer, less the few seconds already run, reads 02:59:xx, and the
		// button stays disabled until it runs out.
		Assert.StartsWith("02:59:", Text(Machine + "FreeSpinButton/TimeLabel"));
		Assert.False(Enabled(Machine + "FreeSpinButton"));
		NoCasinoFaults();
	}

	[Fact]
	public void TheFreeSpinWaitsForItsTimerThenComesDueWhilePlaying()
	{
		// One hour since the last free spin leaves 01:59:xx of the three hours, so no badge shows.
		StartPlaying(p => p.CasinoUserSettings.LastFreeSpinDate = DateTime.Now.AddHours(-1));
		Assert.Null(Scenes.Find(Badge));
		OpenCasino("StandardSlotButton");
		Assert.StartsWith("01:59:", Text(Machine + "FreeSpinButton/TimeLabel"));
		Run("click " + Machine + "FreeSpinButton", "wait 4");
		// A click before the timer runs out must not spin: no reward label appears.
		Assert.Null(Scenes.Find(Machine + "RewardDescription"));

		// The profile is moved three hours back while the game is unfocused; after focus returns,
		// the badge, the enabled button and the "Free spin" label show the spin is due, without a
		// restart.
		Run("focus off");
		ProfileServer.SINGLETON.GameProgressInfo.CasinoUserSettings.LastFreeSpinDate = DateTime.Now.AddHours(-3);
		Run("focus on", "wait 1");
		Assert.NotNull(Scenes.Find(Badge));
		Assert.True(Enabled(Machine + "FreeSpinButton"));
		Assert.Equal("Free spin", Text(Machine + "FreeSpinButton/FreeLabel"));
	}

	[Fact]
	public void BucksBuyTenSpinsThatTapToSpinUses()
	{
		// 100 bucks, and ten spins leave 10, so the ten-pack costs 90.
		StartPlaying(p => p.PremiumCoinsQuantity = 100);
		OpenCasino("StandardSlotButton");
		Run("click " + Machine + "BuySpinX10Button", "wait 1");
		Assert.Equal(10, Bucks);
		Assert.Equal("x10", Text(Machine + "Marker/SpinsLabel"));
		UnityEngine.Random.InitState(1);
		// A tap-to-spin uses one stored spin: the marker and the StandardSpins entry in
		// PlayerPrefs both drop from 10 to 9.
		Run("click " + Machine + "TapToSpin", "wait 4");
		Assert.Equal("x9", Text(Machine + "Marker/SpinsLabel"));
		Assert.Equal(9, PlayerPrefs.GetInt("StandardSpins"));
		Assert.NotNull(Text(Machine + "RewardDescription"));
		NoCasinoFaults();
	}

	[Fact]
	public void SpinsAreRefusedWhenBucksAreShort()
	{
		// 15 bucks against the 90 ten-pack is 75 short; nothing is charged and no spins are
		// stored.
		StartPlaying(p => p.PremiumCoinsQuantity = 15);
		OpenCasino("StandardSlotButton");
		Run("click " + Machine + "BuySpinX10Button", "wait 1");
		Assert.Equal("You need 75 more bucks", Text(NotEnough + "/DescriptionLabel"));
		Assert.NotNull(Scenes.Find(NotEnough + "/Content"));
		Assert.Equal(15, Bucks);
		Assert.Equal(0, PlayerPrefs.GetInt("StandardSpins"));

		UnityEngine.Random.InitState(1);
		// A single spin costs 10, taking 15 to 5. The second attempt is then 5 short and produces
		// no reward label.
		Run("click " + Machine + "BuySpinButton", "wait 4", "click " + Machine + "Background", "wait 1");
		Assert.Equal(5, Bucks);
		Run("click " + Machine + "BuySpinButton", "wait 1");
		Assert.Equal("You need 5 more bucks", Text(NotEnough + "/DescriptionLabel"));
		Assert.Equal(5, Bucks);
		Assert.Null(Scenes.Find(Machine + "RewardDescription"));
	}

	[Fact]
	public void PremiumSpinsAreBoughtThroughBillingAndNothingComesUnpaid()
	{
		// Billing is reset, so the premium spin bought first is never paid: no reward, no stored
		// spins, and Back stays usable.
		AlleTro.Bridge.ResetForTest();
		StartPlaying();
		OpenCasino("PremiumSlotButton");
		Run("click " + Machine + "BuyPremiumSpinButton", "wait 4");
		Assert.Null(Scenes.Find(Machine + "RewardDescription"));
		Assert.Equal(0, PlayerPrefs.GetInt("PremiumSpins"));
		Assert.True(Enabled(Machine + "BackButton"));

		// With the ten-pack's product id marked paid, the purchase completes and ten premium spins
		// are stored and ready to tap.
		AlleTro.Bridge.MarkPaidForTest(GameInfo.InApps.Prefix + GameInfo.InApps.Ids.premiumspinx10);
		Run("click " + Machine + "BuyPremiumSpinX10Button", "wait 1");
		Assert.Equal("x10", Text(Machine + "Marker/SpinsLabel"));
		Assert.Equal(10, PlayerPrefs.GetInt("PremiumSpins"));
		Assert.True(Enabled(Machine + "TapToSpin"));
		NoCasinoFaults();
	}

	[Fact]
	public void TheClassicMachineSpinsForBucksAndItsWinPanelGivesThePrize()
	{
		const string Win = "UI Root/GameplayHUD/Panels/CasinoWinPanel/WindowBackground";
		StartPlaying(p => { p.PremiumCoinsQuantity = 5; p.InvestmentsSettings.InvestmentsInfo[0] = 1; });
		OpenCasino();
		// The buy button is clicked before the right machine is picked; no not-enough panel opens.
		Run("click " + Classic + "RightSlot/BuyButton", "wait 1");
		Assert.Null(Scenes.Find(NotEnough + "/Content"));
		// Picking the machine shows the classic panel at full scale.
		Run("click " + Classic + "RightSlot", "wait 1");
		Assert.Equal(1f, Scenes.Find(Classic.TrimEnd('/')).transform.localScale.x);
		// With 5 bucks the spin is 5 short, so it costs 10; a refusal must not leave the game
		// paused.
		Run("click " + Classic + "RightSlot/BuyButton", "wait 1");
		Assert.Equal("You need 5 more bucks", Text(NotEnough + "/DescriptionLabel"));
		Assert.False(LevelManager.GameFlow.IsGamePaused());

		// Adding 10 makes 15, and the spin takes 10 down to 5. The game stays paused while the
		// reels run and is unpaused after three seconds.
		LevelManager.SINGLETON.AddPremiumCoin(10, false, false);
		Run("click " + Classic + "RightSlot/BuyButton", "wait 1");
		Assert.Equal(5, Bucks);
		Assert.True(LevelManager.GameFlow.IsGamePaused());
		// The spin ends after other scripts have drawn random numbers too: the prize shown is checked against its effect.
		Run("wait 3");
		Assert.False(LevelManager.GameFlow.IsGamePaused());
		string won = Text(Win + "/DescriptionLabel");
		// blast is the average of the base investment total and the pick's increase value, the
		// unit a money prize is multiplied by; Cash is read before the win panel is confirmed.
		double before = Cash, blast = (V(InvestmentsManager.SINGLETON.BaseTotalAmount) + V(LevelManager.SINGLETON.PickMiner.CurrentIncreaseValue)) / 2;
		Run("click " + Win + "/ConfirmButton", "wait 3");
		Assert.Null(Scenes.Find(Win));
		// The prize label picks the check. No label means a tap multiplier, whose ready/skip panel
		// must be open. "Investments" means the boost is running, and "Earn" means bucks above 5.
		// Otherwise the third word, with any trailing x removed, is the multiplier: "20x" needs at
		// least 20 × blast more cash. The label is passed as the failure message.
		Assert.True(won == null ? Scenes.Find("UI Root/GameplayHUD/Panels/18ReadySkip/Content") != null
			: won.StartsWith("Investments") ? PowerUpManager.SINGLETON.IncreaseInvestmentDurationLeft > 0
			: won.StartsWith("Earn") ? Bucks > 5 : Cash - before >= double.Parse(won.Split(' ')[2].TrimEnd('x')) * blast, won);
		NoCasinoFaults();
	}

	[Fact]
	public void AnUnpaidClassicPremiumSpinLeavesNoSpinWaitingForALaterPurchase()
	{
		AlleTro.Bridge.ResetForTest();
		StartPlaying();
		OpenCasino();
		// Billing was reset, so the premium classic spin is unpaid and no win panel appears.
		Run("click " + Classic + "LeftSlot", "wait 1", "click " + Classic + "LeftSlot/BuyButton", "wait 4");
		Assert.Null(Scenes.Find("UI Root/GameplayHUD/Panels/CasinoWinPanel/WindowBackground"));

		// A later paid premium spin on the full-screen machine shows its own reward. The earlier
		// unpaid classic spin must not surface as a win panel or leave the game paused.
		AlleTro.Bridge.MarkPaidForTest(GameInfo.InApps.Prefix + GameInfo.InApps.Ids.premiumspin);
		Run("click UI Root/GameplayHUD/Menu/Panels/SlotsPanel/PremiumSlotButton", "wait 1", "click " + Machine + "BuyPremiumSpinButton", "wait 4");
		Assert.NotNull(Text(Machine + "RewardDescription"));
		Assert.Null(Scenes.Find("UI Root/GameplayHUD/Panels/CasinoWinPanel/WindowBackground"));
		Assert.False(LevelManager.GameFlow.IsGamePaused());
	}
}
