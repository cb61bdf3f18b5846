// The shop area (jobs 23-31): in-app purchases through the billing stand-in, owned products at start, bucks items and the
// top-up, the piggy bank and its offer, the time-limited offers, the paywall tiers, the free stuff and receipt validation.
using System;
using InterfaceV2;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the shop flows end to end with scripted clicks, waits, shakes and focus changes, then
/// checks bucks, multipliers, saved prefs and which HUD objects exist. Each test enters through
/// Play, which resets the billing bridge before StartPlaying, and Dispose resets it again
/// afterwards. The tests expect a billed product to take effect only after Pay has marked its
/// prefixed id as paid; clicks made before that leave bucks and flags unchanged. Some tests call
/// StartPlaying a second time to check what a restart restores from billing or from saved dates.
/// </summary>
public class ShopTests : GameTest, IDisposable
{
	const string Hud = "UI Root/GameplayHUD/";
	/// <summary>
	/// Each path is built on the HUD root and ends in a slash so child names can be appended;
	/// TrimEnd('/') turns it back into the object's own path for "show".
	/// </summary>
	const string Shop = Hud + "Menu/Panels/ShopPanel/Table/";
	const string Store = Hud + "Menu/Panels/StorePanel/";
	const string TopUp = Hud + "Panels/12NotEnoughPremiumPanel/";
	const string Pig = Hud + "Panels/PiggyBankPanel/Content/Widget/MainPanel/";
	const string Card = Hud + "Menu/Panels/InvestmentsPanel/Table/009Paywall/";

	/// <summary>A returning player on a fresh store (nothing owned, nothing paid).</summary>
	void Play(Action<GameProgressInfo> edit = null)
	{
		// Resetting before StartPlaying matters because owned products are granted again at start,
		// so a product paid in an earlier test would otherwise change this one's starting state.
		AlleTro.Bridge.ResetForTest();
		StartPlaying(edit);
	}

	/// <summary>Leaves the store as a new device's for the tests that follow.</summary>
	public new void Dispose()
	{
		// ShopTests lists IDisposable itself, so a call through the interface reaches this method,
		// which clears billing before the base cleanup runs.
		AlleTro.Bridge.ResetForTest();
		base.Dispose();
	}

	/// <summary>
	/// Tests name products by their short id, for example "buckspack1", and the game's in-app
	/// prefix is added here.
	/// </summary>
	static void Pay(string product) => AlleTro.Bridge.MarkPaidForTest(GameInfo.InApps.Prefix + product);

	[Fact]
	public void ShopButtonGrantsAProductOnlyOnceBillingIsPaid()
	{
		Play(p => p.PremiumCoinsQuantity = 12);
		Run("click " + Hud + "MenuButtons/ShopButton", "wait 1", "click " + Shop + "8Bucks/buckspack1");
		// The unpaid click changes nothing: bucks stay at 12 and the player is not yet marked as a
		// buyer.
		Assert.Equal(12, Bucks);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerIsBuyer"));

		Pay("buckspack1");
		Pay("doublecoins");
		Run("click " + Shop + "8Bucks/buckspack1", "click " + Shop + "1Multipliers/Coinsx2", "wait 1");
		// 12 + 50 = 62, so a paid buckspack1 adds 50 bucks.
		Assert.Equal(62, Bucks);
		Assert.Equal(2f, LevelManager.SINGLETON.MoneyDoubleMultiplier);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerIsBuyer"));
		// Once Coinsx2 is bought, its entry leaves the table and Coinsx3 takes its place.
		Assert.Null(Scenes.Find(Shop + "1Multipliers/Coinsx2"));
		Assert.NotNull(Scenes.Find(Shop + "1Multipliers/Coinsx3"));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void OwnedProductsAreGrantedAgainAtStartAndUnownedOnesTakenBack()
	{
		Play();
		Pay("doublecoins");
		Run("click " + Hud + "MenuButtons/ShopButton", "wait 1", "click " + Shop + "1Multipliers/Coinsx2", "wait 1");

		// The saved state says otherwise: billing decides.
		StartPlaying(p => { p.MoneyDoubleMultiplier = 1; p.PremiumDoubleMultiplier = 2; });
		// The saved state claims money x1 and premium x2, but only doublecoins is paid, so money
		// returns to x2 and premium falls back to x1.
		Assert.Equal(2f, LevelManager.SINGLETON.MoneyDoubleMultiplier);
		Assert.Equal(1, LevelManager.SINGLETON.PremiumDoubleMultiplier);
	}

	[Fact]
	public void ShopItemSpendsBucksOrOpensTheTopUpThatBuysItAfterwards()
	{
		Play(p => p.PremiumCoinsQuantity = 12);
		Run("click " + Hud + "MenuButtons/ShopButton", "wait 1", "click " + Shop + "4TurboTap/BuyButton");
		// TurboTap costs 10 bucks: 12 - 10 = 2.
		Assert.Equal(2, Bucks);
		Assert.True(LevelManager.SINGLETON.TurboMiner);

		// SpecialDelivery costs 15, so with 2 bucks the top-up asks for 13 more.
		Assert.Contains("You need 13 more bucks", Run("click " + Shop + "5SpecialDelivery/BuyButton", "wait 1", "show " + TopUp.TrimEnd('/')));
		Assert.NotNull(Scenes.Find(TopUp + "Content/BuyButton"));
		Run("click " + TopUp + "Content/BuyButton", "wait 1");
		// Until buckspack2 is paid, the top-up's button grants nothing and the item stays
		// unbought.
		Assert.Equal(2, Bucks);
		Assert.False(LevelManager.SINGLETON.SpecialDelivery);

		Pay("buckspack2");
		Run("click " + Shop + "5SpecialDelivery/BuyButton", "click " + TopUp + "Content/BuyButton", "wait 1");
		// The paid pack adds 150 bucks and the item is then bought straight away for 15: 2 + 150 -
		// 15 = 137.
		Assert.Equal(2 + 150 - 15, Bucks);
		Assert.True(LevelManager.SINGLETON.SpecialDelivery);
	}

	[Fact]
	public void TheShopsTapMultiplierIsPaidOnceAndASecondOneRunsItsWholeTime()
	{
		const string Buy = "click " + Shop + "7TapMultiplier/BuyButton", Ready = "click " + Hud + "Panels/18ReadySkip/Content/ReadyButton";
		Play(p => p.PremiumCoinsQuantity = 30);
		Run("click " + Hud + "MenuButtons/ShopButton", "wait 1", Buy, Ready, "wait 5", Buy, Ready);
		// The two buys take 20 of the 30 bucks.
		Assert.Equal(10, Bucks);
		Run("wait 20");
		Assert.True(LevelManager.SINGLETON.TapMultiplierActivated);
		// The multiplier is still on 20 seconds after the second buy and off 12 seconds later,
		// with no more bucks taken.
		Run("wait 12");
		Assert.False(LevelManager.SINGLETON.TapMultiplierActivated);
		Assert.Equal(10, Bucks);
		// Confirming on the ready-skip panel must not leave the game paused.
		Assert.False(LevelManager.GameFlow.IsGamePaused());
	}

	[Fact]
	public void StoreItemBoughtWithBucksIsOwnedOnceAndRaisesTheCoinBonus()
	{
		Play(p => p.PremiumCoinsQuantity = 200);
		Run("click " + Hud + "MenuButtons/StoreButton", "wait 1", "click " + Store + "Room1/BuyButton", "click " + Store + "Room1/BuyButton");
		// The first click costs 150 of the 200 bucks; the second click takes nothing because the
		// item is already owned.
		Assert.Equal(50, Bucks);
		Assert.True(LevelManager.SINGLETON.RoomController.ItemsBought[(int)Constants.RoomInfo.BuyableElementIndices.Room1]);
		Assert.Equal(10f, LevelManager.SINGLETON.CoinBonus);
		Assert.False(Scenes.Find(Store + "Room1/BuyButton").GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void PiggyBankKeepsItsBucksUntilBillingPaysForTheBreak()
	{
		// Level 3 and the unlock pref make the piggy bank available, with 40 bucks already in the
		// jar.
		Play(p => { p.PickMinerUserSettings.CurrentLevel = 3; PlayerPrefs.SetInt("PiggyBankUnlockd", 1); PlayerPrefs.SetInt("PiggyBankBucks", 40); });
		// Shaken, the open piggy bank rattles its coins; closed, it does not.
		AudioClip rattle = SoundServer.SINGLETON.Clips[(int)Constants.SoundInfo.AudioIndices.Coin];
		// Counts as a rattle when any AudioSource on the FX player is playing the coin clip.
		Func<bool> rattles = () => Array.Exists(FXPlayer.SINGLETON.GetComponents<AudioSource>(), s => s.isPlaying && s.clip == rattle);
		Run("shake");
		Assert.False(rattles());
		Run("click " + Hud + "SceneButtons/PiggyBankButton", "wait 1", "shake");
		Assert.True(rattles());
		Run("click " + Pig + "BreakButton", "wait 3");
		// Breaking without a paid offer keeps the 40 bucks in the jar and pays out none.
		Assert.Equal(40, HUDManager.SINGLETON.GetCurrentBucksPiggyBank());
		Assert.Equal(0, Bucks);

		// A purchase deposits 10; breaking then pays the jar once, times the offer's 5.
		Pay("buckspack1");
		Assert.Contains("PiggyBankLabel: +10", Run("click " + Pig + "CloseButton", "click " + Hud + "MenuButtons/ShopButton", "wait 1",
			"click " + Shop + "8Bucks/buckspack1", "wait 0.1", "show " + Hud + "SceneButtons"));
		Pay("piggybankoffer");
		string shown = Run("wait 3", "click " + Hud + "SceneButtons/PiggyBankButton", "wait 1", "click " + Pig + "BreakButton", "wait 3", "show " + Hud + "Panels/PiggyBankPanel");
		// (40 + 10) × 5 = 250.
		Assert.Contains("Reward/BucksLabel: 250", shown);
		// 50 from buckspack1 plus the 250 from the jar.
		Assert.Equal(50 + 250, Bucks);
		Assert.Equal(0, HUDManager.SINGLETON.GetCurrentBucksPiggyBank());
		// The jar is emptied both in the HUD and in the saved pref.
		Assert.Equal(0, PlayerPrefs.GetInt("PiggyBankBucks"));
	}

	[Fact]
	public void PiggyOfferShowsItsMultiplierAndCountdown()
	{
		Play(p => { p.PickMinerUserSettings.CurrentLevel = 3; PlayerPrefs.SetInt("PiggyBankUnlockd", 1); PlayerPrefs.SetInt("PiggyBankBucks", 30);
			PlayerPrefs.SetInt("CurrentPiggyOfferIndex", 0); PlayerPrefs.SetString("CurrentPiggyOfferEnd", DateTime.Now.AddHours(2).ToString()); });
		// The end is two hours away, and the moment already passed makes the countdown read 1h
		// 59m.
		Assert.StartsWith("Offer ends in 1h 59m", PiggyOffersManager.SINGLETON.OfferCountdownLabel.text);
		string shown = Run("click " + Hud + "SceneButtons/PiggyBankButton", "wait 1", "show " + Pig.TrimEnd('/'));
		Assert.Contains("OfferMultiplier/MultiplierLabel: x5", shown);
		// 30 bucks in the jar times the offer's x5 = 150.
		Assert.Contains("OfferMultiplier/BucksLabel: 150", shown);
		Assert.Contains("100% chance to", shown);

		// A restart past its saved end keeps the permanent offer, with no new end, and shows it as a running one.
		string end = DateTime.Now.AddHours(-2).ToString();
		StartPlaying(p => PlayerPrefs.SetString("CurrentPiggyOfferEnd", end));
		Assert.Contains("OfferMultiplier/MultiplierLabel: x5", Run("click " + Hud + "SceneButtons/PiggyBankButton", "wait 1", "show " + Pig.TrimEnd('/')));
		// The stored end string is left exactly as saved.
		Assert.Equal(end, PlayerPrefs.GetString("CurrentPiggyOfferEnd"));
	}

	[Fact]
	public void StarterPackOfferCountsDownAndIsBoughtThroughBilling()
	{
		Play();
		// The offer's countdown starts just under 24 hours.
		Assert.Contains("StarterPackButton/TimeLabel: 23:59:", Run("show " + Hud + "SceneButtons"));
		string panel = Run("click " + Hud + "SceneButtons/StarterPackButton", "wait 1", "show " + Hud + "Panels/StarterPackPanel");
		Assert.Contains("PriceLabel: $0.99", panel);
		Assert.Contains("OldPriceLabel: $ 2,97", panel);
		Run("click " + Hud + "Panels/StarterPackPanel/Content/BuyButton", "wait 1");
		Assert.Equal(0, Bucks);
		// Without payment the click grants no bucks and the buy button stays enabled for another
		// try.
		Assert.True(Scenes.Find(Hud + "Panels/StarterPackPanel/Content/BuyButton").GetComponent<UIButton>().isEnabled);

		Pay("starterpack");
		Run("click " + Hud + "Panels/StarterPackPanel/Content/BuyButton", "wait 1");
		// Once paid, the pack gives 150 bucks and the hold bonus, and both its scene button and
		// its panel content are removed.
		Assert.Equal(150, Bucks);
		Assert.True(LevelManager.SINGLETON.HoldBonus);
		Assert.Null(Scenes.Find(Hud + "SceneButtons/StarterPackButton"));
		Assert.Null(Scenes.Find(Hud + "Panels/StarterPackPanel/Content"));
	}

	[Fact]
	public void CasinoOfferWaitsForItsHoursFromFirstPlayAndEndsAfterItsDuration()
	{
		Play(p => PlayerPrefs.SetString("FirstPlayDate", DateTime.Now.AddHours(-47).ToString()));
		// At 47 hours since first play the button is absent and at 49 hours it appears, so the
		// wait falls between those two values.
		Assert.Null(Scenes.Find(Hud + "SceneButtons/CasinoOfferButton"));
		StartPlaying(p => PlayerPrefs.SetString("FirstPlayDate", DateTime.Now.AddHours(-49).ToString()));
		Assert.NotNull(Scenes.Find(Hud + "SceneButtons/CasinoOfferButton"));
		// With the offer first shown 25 hours earlier, the button is gone again.
		StartPlaying(p => PlayerPrefs.SetString("CasinoOfferFirstTimeDate", DateTime.Now.AddHours(-25).ToString()));
		Assert.Null(Scenes.Find(Hud + "SceneButtons/CasinoOfferButton"));
	}

	/// <summary>The first five investments owned: the first paywall card is ready to start.</summary>
	void PlayAtFirstPaywall(float millions, int bucks)
	{
		// The first five investments are owned, with 20 m of money at money level 2, which readies
		// the first paywall card.
		Play(p => { for (int i = 0; i < 5; i++) p.InvestmentsSettings.InvestmentsInfo[i] = 1; p.PlayerMoneyQuantity = millions; p.PlayerMoneyLevel = 2; p.PremiumCoinsQuantity = bucks; });
		Run("click " + Hud + "MenuButtons/InvestmentsButton", "wait 1");
	}

	[Fact]
	public void PaywallTierIsWorkedThroughToTheNextTier()
	{
		PlayAtFirstPaywall(20, 0);
		// The first tier costs 10 m to start.
		Assert.Contains("Start/AmountLabel: 10.00 m", Run("show " + Card.TrimEnd('/')));
		// Asked again for a tier it has, the manager hands back that tier's card.
		GameObject card = Scenes.Find(Card.TrimEnd('/'));
		// Add with tier 0 and the card's own table returns the existing card instead of building a
		// second one.
		Assert.Same(card, PaywallManager.SINGLETON.Add(0, card.transform.parent.gameObject));
		Assert.Contains("TimeLabel: 00:19:", Run("click " + Card + "Start/StartButton", "wait 1", "show " + Card.TrimEnd('/')));
		// Starting takes the 10 m, so about 10 m of the 20 m is left.
		Assert.True(LevelManager.SINGLETON.CurrentMoney < new Money("10.1 m"));
		Run("click " + Card + "Completing/SpeedUpButton", "wait 5");
		// Speeding up jumps past the 19-minute timer straight to the claim state.
		Assert.Equal(PaywallItem.PaywallState.CLAIM, PaywallManager.SINGLETON.CurrentStatus);

		Assert.Contains("HeaderLabel: Medium company", Run("click " + Card + "Claim/ClaimButton", "wait 1", "show " + Hud + "Panels/PaywallRewardPanel"));
		Run("click " + Hud + "Panels/PaywallRewardPanel/Content/AcceptButton", "wait 1", "click " + Hud + "MenuButtons/InvestmentsButton", "wait 1");
		// Claiming moves the paywall to the next tier, raises the counting machine's cap to 30,
		// grants the first room's premium item and unlocks the next investments and the next
		// paywall card.
		Assert.Equal(PaywallItem.PaywallLevel.MEDIANA_GRANEMPRESA, PaywallManager.SINGLETON.CurrentLevel);
		Assert.Equal(30, PaywallManager.SINGLETON.CountingMachineMaximumLevel);
		Assert.True(LevelManager.SINGLETON.RoomController.ItemsBoughtWithPremium[Constants.RoomInfo.GetRoomID(0)]);
		Assert.NotNull(Scenes.Find(Hud + "Menu/Panels/InvestmentsPanel/Table/010Investment"));
		Assert.NotNull(Scenes.Find(Hud + "Menu/Panels/InvestmentsPanel/Table/019Paywall/Start"));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void PaywallRefusesPaperworkOrBucksWhenShortAndCompletesForBucks()
	{
		PlayAtFirstPaywall(5, 0);
		Run("click " + Card + "Start/StartButton", "wait 1");
		// With 5 m against the 10 m cost, the start is refused, the card stays in START and the
		// not-enough-money panel opens.
		Assert.Equal(PaywallItem.PaywallState.START, PaywallManager.SINGLETON.CurrentStatus);
		Assert.NotNull(Scenes.Find(Hud + "NotEnoughMoneyPanel/Content"));

		LevelManager.SINGLETON.IncreaseMoney(new Money("10 m"), true, false);
		Run("click " + Card + "Start/StartButton", "wait 1");
		// With 0 bucks, completing for bucks asks for 49 more, and the card stays in PROCESSING.
		Assert.Contains("You need 49 more bucks", Run("click " + Card + "Completing/CompleteButton", "wait 1", "show " + TopUp.TrimEnd('/')));
		Assert.Equal(PaywallItem.PaywallState.PROCESSING, PaywallManager.SINGLETON.CurrentStatus);

		LevelManager.SINGLETON.AddPremiumCoin(60, false, false);
		Run("click " + Card + "Completing/CompleteButton", "wait 1");
		Assert.Equal(PaywallItem.PaywallState.CLAIM, PaywallManager.SINGLETON.CurrentStatus);
		// 60 - 49 = 11.
		Assert.Equal(11, Bucks);
	}

	[Fact]
	public void FreeStuffPaysOncePerPageAfterLeavingTheApp()
	{
		Play();
		Run("click " + Hud + "MenuButtons/StoreButton", "wait 1", "click " + Store + "FreeStuff/FacebookButton", "focus on", "wait 3");
		// Gaining focus without first losing it pays nothing.
		Assert.Equal(0, Bucks);
		Run("focus off", "focus on", "wait 3");
		// Leaving the app and coming back pays 5 bucks for the page.
		Assert.Equal(5, Bucks);
		Run("click " + Store + "FreeStuff/FacebookButton", "focus off", "focus on", "wait 3");
		// The same page pays only once.
		Assert.Equal(5, Bucks);
		Run("click " + Store + "FreeStuff/TwitterButton", "focus off", "focus on", "wait 3");
		// A different page pays its own 5: 5 + 5 = 10.
		Assert.Equal(10, Bucks);
		Assert.True(ProfileServer.SINGLETON.GameProgressInfo.FacebookVisited && ProfileServer.SINGLETON.GameProgressInfo.TwitterVisited);
	}

	[Fact]
	public void ReceiptValidationAcceptsThePurchaseWhenTheServerCannotBeReached()
	{
		Play();
		string result = null;
		GooglePurchaseTemplate purchase = new GooglePurchaseTemplate { SKU = GameInfo.InApps.Prefix + "buckspack1", OriginalJson = "{}", Signature = "sig" };
		AlleTro.IAPValidator.Validator.Instance.ValidateReceipt(purchase, (valid, sku, state) => result = valid + " " + sku + " " + state);
		// The callback does not run during ValidateReceipt itself.
		Assert.Null(result);
		PlayerLoop.RunFrames(2);
		// After two frames the unreachable server still yields a valid result for the same SKU.
		Assert.Equal("True " + purchase.SKU + " ", result);
		Assert.Equal(AlleTro.IAPValidator.Validator.Result.ServerUnreachable, AlleTro.IAPValidator.Validator.ValidationResult);
	}
}
