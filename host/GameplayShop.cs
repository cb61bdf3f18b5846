// The Gameplay scene's shop area (see Gameplay.cs): the shop (in-app boosts, bucks items, bucks packs), the store of room
// items with its free stuff, the not-enough-bucks top-up, the piggy bank with its offers and "+N" label, the starter pack
// and casino offers, and the paywall cards with their reward panel.
using System;
using System.Collections.Generic;
using InterfaceV2;
using UnityEngine;
using static Constants.GameplayInfo;
using Ids = GameInfo.InApps.Ids;

public static partial class Scenes
{
	/// <summary>
	/// Builds the shop area in a fixed order: the shop and store panels, the top-up panel's
	/// buttons, the piggy bank, the two time-limited offers and the paywall. Every in-app button
	/// made here calls BuyOnlineProduct on the one PurchasesServer taken from managers, so managers
	/// must carry that component before this runs.
	/// </summary>
	static partial void BuildShop()
	{
		PurchasesServer billing = managers.GetComponent<PurchasesServer>();
		BuildShopPanel(billing);
		BuildStorePanel(billing);
		// The top-up panel is not created here. It must already exist under panels with a Content
		// child, because Transform.Find returns null for a missing path and reading gameObject
		// from null throws. Its WindowTweener and NotEnoughPremiumPanel sit on the panel itself,
		// the parent of Content.
		GameObject topUp = panels.transform.Find("12NotEnoughPremiumPanel/Content").gameObject;
		WindowTweener topUpWindow = topUp.transform.parent.GetComponent<WindowTweener>();
		// Button adds the StartInAppBuy call first and the ClosePanel call is appended after it,
		// so a click starts the purchase before the window closes.
		Button(Node("BuyButton", topUp), topUp.transform.parent.GetComponent<NotEnoughPremiumPanel>(), "StartInAppBuy").onClick.Add(Call(topUpWindow, "ClosePanel"));
		Button(Node("CloseButton", topUp), topUpWindow, "ClosePanel");
		BuildPiggyBank();
		// The starter pack offer starts at hour 0 after first play and turns on the non-buyer
		// check. Its three listed products become the offer panel's OldProducts.
		hud.StarterPackButton = ShopOffer("StarterPack", Ids.starterpack, 0, true, Ids.buckspack2, Ids.premiumspinx10, Ids.autotap);
		// The casino offer waits 48 hours from first play and leaves the non-buyer check off.
		// premiumspinx10 is passed twice, so OldProducts holds it twice.
		hud.CasinoOfferButton = ShopOffer("CasinoOffer", Ids.premiumspinx10offer, 48, false, Ids.premiumspinx10, Ids.premiumspinx10);
		BuildPaywall();
	}

	/// <summary>A row of a table: a widget of the given height.</summary>
	static GameObject ShopRow(GameObject parent, string name, int height = 100)
	{
		GameObject row = Node(name, parent);
		// The default height of 100 is the same value the shop panel is given as x2RowWidgetHeight
		// for its multiplier row.
		Add<UIWidget>(row).height = height;
		return row;
	}

	/// <summary>A button that buys an in-app product through billing, with its price label.</summary>
	static Transform ShopInApp(PurchasesServer billing, Transform parent, string name, Ids product, out UILabel price)
	{
		GameObject go = Node(name, parent);
		// The click passes the product id as a string: the prefix followed by the enum name, so
		// Ids.doublecoins gives Prefix + "doublecoins".
		Button(go, billing, "BuyOnlineProduct", GameInfo.InApps.Prefix + product);
		// The price label starts empty and is handed back through the out argument, so the caller
		// can keep it in its own field.
		price = Label("PriceLabel", go);
		return go.transform;
	}

	/// <summary>A shop row that spends bucks on a power-up: its BuyButton buys it.</summary>
	static EditorPowerUp ShopItem(GameObject table, string name, PowerUpTypes type, float value, float duration, int price)
	{
		GameObject row = ShopRow(table, name);
		// The row carries both the power-up and the bucks item. The item's Effect list gets an
		// EventDelegate on the power's Execute, so running the item's effects runs this power with
		// the values set here.
		EditorPowerUp power = Add<EditorPowerUp>(row);
		power.PowerType = type;
		power.ModifierValue = value;
		power.Duration = duration;
		power.CountForTask = true;
		PremiumBuyableItem item = Add<PremiumBuyableItem>(row);
		item.Price = price;
		item.Effect.Add(Call(power, "Execute"));
		item.TrackGoogleAnalytics = true;
		item.GoogleAnalyticsLabelToTrack = name;
		Label("PriceLabel", row, price.ToString());
		Button(Node("BuyButton", row), item, "BuyItem");
		// The power-up is returned. Its gameObject is the row, which callers use to hang a
		// description label on or to keep the row's transform.
		return power;
	}

	static void BuildShopPanel(PurchasesServer billing)
	{
		ShopPanel shop = MenuPanel<ShopPanel>("ShopPanel", "Menu/Shop");
		hud.ShopPanel = shop;
		// ShopButton must already exist under menuButtons. A missing child makes Find return null,
		// and the GetComponent call then throws.
		hud.ShopButton = menuButtons.transform.Find("ShopButton").GetComponent<UIButton>();
		Add<UIPanel>(shop.gameObject);
		shop.DisableColor = Color.gray;
		shop.x2RowWidgetHeight = 100;
		// All rows are children of one UITable and are named with a leading number, 1 to 8, in the
		// order they are built.
		GameObject table = Node("Table", shop.gameObject);
		Add<UITable>(table);
		// The multiplier row holds three in-app buttons side by side: double coins, triple coins
		// and double bucks.
		shop.x2Row = ShopRow(table, "1Multipliers").transform;
		shop.Coinsx2 = ShopInApp(billing, shop.x2Row, "Coinsx2", Ids.doublecoins, out shop.Coinsx2Label);
		shop.Coinsx3 = ShopInApp(billing, shop.x2Row, "Coinsx3", Ids.triplecoins, out shop.Coinsx3Label);
		shop.Bucksx2 = ShopInApp(billing, shop.x2Row, "Bucksx2", Ids.doublebucks, out shop.Bucksx2Label);
		Transform autoTap = ShopRow(table, "2AutoTap").transform;
		shop.AutoTap = ShopInApp(billing, autoTap, "AutoTap", Ids.autotap, out shop.AutoTapPriceLabel);
		shop.AutoTapx2 = ShopInApp(billing, autoTap, "AutoTapx2", Ids.autotap2, out shop.AutoTapx2PriceLabel);
		shop.AutoTapx3 = ShopInApp(billing, autoTap, "AutoTapx3", Ids.autotap3, out shop.AutoTapx3PriceLabel);
		shop.WindfallPowerUp = ShopItem(table, "3Windfall", PowerUpTypes.MoneyBlast, 3, 0, 20);
		shop.WindfallTerm = "Store/WindfallDescription";
		// The description label goes on the Windfall row itself, since the returned power-up's
		// gameObject is its row. WindfallTerm names the text for that label.
		shop.WindfallDescriptionLabel = Label("DescriptionLabel", shop.WindfallPowerUp.gameObject);
		shop.TurboTap = ShopItem(table, "4TurboTap", PowerUpTypes.AutoTap, 10, 30, 10).transform;
		shop.SpecialDelivery = ShopItem(table, "5SpecialDelivery", PowerUpTypes.SpecialDelivery, 5, 0, 15).transform;
		shop.InvestmentMultiplier = ShopItem(table, "6InvestmentMultiplier", PowerUpTypes.IncreaseInvestment, 2, 60, 10).transform;
		// The tap multiplier is bought like the others; its power opens the ready/skip panel, whose ready button throws it.
		shop.TapMultiplier = ShopItem(table, "7TapMultiplier", PowerUpTypes.TapMultiplier, 5, 30, 10);
		Transform bills = ShopRow(table, "8Bucks").transform;
		// The six bucks packs share one row, and each button is named after its product, such as
		// "buckspack1". Each price label is written into its info through the out argument before
		// the info is added to BillItemsInfo.
		foreach (Ids pack in new[] { Ids.buckspack1, Ids.buckspack2, Ids.buckspack3, Ids.buckspack4, Ids.buckspack5, Ids.buckspack6 })
		{
			ShopPanel.CoinsPanelInfo info = new ShopPanel.CoinsPanelInfo { ProductID = pack };
			ShopInApp(billing, bills, pack.ToString(), pack, out info.ProductPriceLabel);
			shop.BillItemsInfo.Add(info);
		}
	}

	static void BuildStorePanel(PurchasesServer billing)
	{
		StorePanel store = MenuPanel<StorePanel>("StorePanel", "Menu/Store");
		hud.StorePanel = store;
		// The CoinBonusController on levelObject gets the same store, so levelObject must carry
		// that component.
		levelObject.GetComponent<CoinBonusController>().StorePanel = store;
		foreach (Constants.RoomInfo.BuyableElementIndices id in Enum.GetValues(typeof(Constants.RoomInfo.BuyableElementIndices)))
		{
			string name = id.ToString();
			GameObject row = Node(name, store.gameObject);
			PremiumBuyableItem item;
			// The kind and price come from the name's prefix. "Room" values become room items
			// priced 150 with a coin bonus of 10. "Lucky" values become upgrades priced 50 with a
			// bonus of 5. Every other value becomes an upgrade priced 100 with no bonus.
			if (name.StartsWith("Room"))
			{
				PremiumBuyableItemRoom roomItem = Add<PremiumBuyableItemRoom>(row);
				roomItem.ID = id;
				roomItem.CoinBonus = 10;
				roomItem.StorePanel = store;
				item = roomItem;
				item.Price = 150;
			}
			else
			{
				PremiumBuyableItemUpgrade upgrade = Add<PremiumBuyableItemUpgrade>(row);
				upgrade.ID = id;
				upgrade.CoinBonus = name.StartsWith("Lucky") ? 5 : 0;
				// After an upgrade's effect the store's UpdateValues runs. Room items are given a
				// reference to the store instead.
				upgrade.Effect.Add(Call(store, "UpdateValues"));
				item = upgrade;
				item.Price = name.StartsWith("Lucky") ? 50 : 100;
			}
			item.TrackGoogleAnalytics = true;
			item.GoogleAnalyticsLabelToTrack = name;
			Button(Node("BuyButton", row), item, "BuyItem");
			// The price label is created empty; item.Price is not written into it here.
			Label("PriceLabel", row);
			// Each row can also be bought as an in-app product whose id is the prefix plus the
			// lowercased name, so a name "Abc" gives Prefix + "abc".
			Button(Node("InAppButton", row), billing, "BuyOnlineProduct", GameInfo.InApps.Prefix + name.ToLower());
		}
		// Free stuff: one-time bucks for following the game's pages.
		GameObject freeObject = Node("FreeStuff", store.gameObject);
		StoreFreeStuff free = Add<StoreFreeStuff>(freeObject);
		free.ReawardQuantity = 5;
		free.SecondsToWaitForReward = 5;
		// Only the Facebook and Twitter buttons get click handlers, calling StoreFreeStuff's
		// FacebookButton and TwitterButton; the More Games and YouTube buttons get only their
		// sprites.
		free.MoreGamesButtonSprite = Add<UISprite>(Node("MoreGamesButton", freeObject));
		free.YoutubeButtonSprite = Add<UISprite>(Node("YoutubeButton", freeObject));
		free.FacebookButtonSprite = Add<UISprite>(Button(Node("FacebookButton", freeObject), free, "FacebookButton").gameObject);
		free.TwitterButtonSprite = Add<UISprite>(Button(Node("TwitterButton", freeObject), free, "TwitterButton").gameObject);
		free._fbBill = Node("Bill", free.FacebookButtonSprite.gameObject);
		free._twitterBill = Node("Bill", free.TwitterButtonSprite.gameObject);
	}

	static void BuildPiggyBank()
	{
		// The piggy bank panel lives under panels. Its content holds a tutorial, a reward view,
		// and a widget that contains both the main and the reminder panels.
		GameObject piggyObject = Node("PiggyBankPanel", panels);
		PiggyBankPanel piggy = Add<PiggyBankPanel>(piggyObject);
		piggy.MenuNameTerm = "Menu/PiggyBank";
		piggy.PiggyBankPanelPopUpBackColor = Color.white;
		// The offer back colour is the same yellow (1, 0.92, 0.016) that the offers manager uses
		// as its highlight text colour further down.
		piggy.PiggyBankPanelPopUpBackOfferColor = new Color(1f, 0.92f, 0.016f);
		// A shaken piggy bank rattles its coins.
		piggy.shakeSFX = Add<PlaySFX>(piggyObject);
		piggy.shakeSFX.type = Constants.SoundInfo.AudioIndices.Coin;
		piggy.PiggyBankPanelWindowTweener = Window(piggyObject, "Content");
		// Window made the Content child as its first element, so element 0 is read back as the
		// content object.
		GameObject content = piggy.PiggyBankPanelWindowTweener.ElementList[0].gameObject;
		piggy.PiggyBankPanelPopUpBack = Add<UISprite>(content);
		piggy.PiggyBankPanelWidget = Node("Widget", content);
		piggy.PiggyBankTutorial = Node("Tutorial", content);
		Button(Node("CloseButton", piggy.PiggyBankTutorial), piggy, "ClosePanel");
		piggy.PiggyBankReward = Node("Reward", content);
		piggy.CurrentBucksLabelReward = Label("BucksLabel", piggy.PiggyBankReward);
		piggy.RealValueLabelReward = Label("RealValueLabel", piggy.PiggyBankReward);
		Button(Node("CloseButton", piggy.PiggyBankReward), piggy, "ClosePanel");

		// The main and reminder panels both sit under the one PiggyBankPanelWidget. Each has its
		// own bucks and real-value labels, pig icon and pair of break halves.
		GameObject main = piggy.MainPanel = Node("MainPanel", piggy.PiggyBankPanelWidget);
		piggy.PiggyBankPanelHeader = Node("Header", main);
		piggy.PiggyBankPanelSaved = Node("Saved", main);
		piggy.CurrentBucksLabelMain = Label("BucksLabel", piggy.PiggyBankPanelSaved);
		piggy.RealValueLabelMain = Label("RealValueLabel", piggy.PiggyBankPanelSaved);
		piggy.PiggyBankPanelTutorialText = Node("TutorialText", main);
		piggy.PiggyBankPanelHeaderOffer = Node("HeaderOffer", main);
		piggy.PiggyBankPanelSavedOffer = Node("SavedOffer", main);
		piggy.CurrentBucksLabelMainOffer = Label("BucksLabel", piggy.PiggyBankPanelSavedOffer);
		piggy.RealValueLabelMainOffer = Label("RealValueLabel", piggy.PiggyBankPanelSavedOffer);
		piggy.PiggyBankPanelOfferMultiplier = Node("OfferMultiplier", main);
		piggy.MultipliedBucksLabelMainOffer = Label("BucksLabel", piggy.PiggyBankPanelOfferMultiplier);
		// The countdown and description labels are shared: the piggy panel keeps their
		// GameObjects, while PiggyOffersManager below gets the labels themselves.
		UILabel countdown = Label("OfferCountdown", main);
		piggy.PiggyBankPanelOfferCountdown = countdown.gameObject;
		UILabel description = Label("OfferDescription", main);
		piggy.PiggyBankPabelOfferDescription = description.gameObject;
		piggy.ShakeNotification = Node("ShakeNotification", main);
		piggy.BreakNotification = Node("BreakNotification", main);
		GameObject pig = Node("Pig", main);
		piggy.PiggyBankPanelPigWidget = Add<UIWidget>(pig);
		piggy.PigIconMain = Node("PigIcon", pig);
		piggy.PigBreakIconLeftMain = PigHalf("PigBreakLeft", pig);
		piggy.PigBreakIconRightMain = PigHalf("PigBreakRight", pig);
		// The price label sits on the break button, whose click calls BreakPig. The reminder's
		// break button below has no price label.
		piggy.PriceLabel = Label("PriceLabel", Button(Node("BreakButton", main), piggy, "BreakPig").gameObject);
		Button(Node("CloseButton", main), piggy, "ClosePanel");

		GameObject reminder = piggy.ReminderPanel = Node("ReminderPanel", piggy.PiggyBankPanelWidget);
		piggy.CurrentBucksLabelReminder = Label("BucksLabel", reminder);
		piggy.RealValueLabelRemider = Label("RealValueLabel", reminder);
		piggy.PigIconRemind = Node("PigIcon", reminder);
		piggy.PigBreakIconLeftRemind = PigHalf("PigBreakLeft", reminder);
		piggy.PigBreakIconRightRemind = PigHalf("PigBreakRight", reminder);
		Button(Node("BreakButton", reminder), piggy, "BreakPig");
		Button(Node("CloseButton", reminder), piggy, "ClosePanel");
		// Set writes the field by reflection, searching base types as well, and throws
		// ArgumentException if hud's type has no field named PiggyBankPanel.
		Set(hud, "PiggyBankPanel", piggy);

		// The offers manager is a component on managers, not on the piggy panel.
		PiggyOffersManager offers = Add<PiggyOffersManager>(managers);
		offers.OfferCountdownWidget = countdown.gameObject;
		offers.OfferCountdownLabel = countdown;
		offers.OfferCountdownTerm = "Piggy/OfferCountdown";
		// The offer multiplier node holds two labels: the multiplied bucks label belongs to the
		// piggy panel, and this multiplier text belongs to the offers manager.
		offers.PiggyBankPanelOfferMultiplierText = Label("MultiplierLabel", piggy.PiggyBankPanelOfferMultiplier);
		offers.OfferDescription = description;
		offers.OfferDescriptionTerm = "Piggy/OfferDescription";
		offers.OfferDescriptionWinTerm = "Piggy/OfferWin";
		offers.NormalTextColor = Color.white;
		offers.HighlightedTextColor = new Color(1f, 0.92f, 0.016f);

		// The scene button that opens the pig, and the "+N" label that pops up on each deposit.
		GameObject button = Node("PiggyBankButton", sceneButtons);
		Button(button, hud, "OpenPiggyBankPanel");
		SceneElement element = Add<SceneElement>(button);
		// The tweener sits on its own node beside the button and lists the button itself as its
		// element, because a GameObject element is used as it is rather than given a new child.
		element.SceneButtonTweener = Window(Node("PiggyBankButtonTweener", sceneButtons), button);
		hud.PiggyBankButton = element;
		UILabel deposit = Label("PiggyBankLabel", sceneButtons);
		TweenAlpha fade = Add<TweenAlpha>(deposit.gameObject);
		// The fade is disabled at build time so it does not start by itself; when played, it lasts
		// 0.3 seconds.
		fade.enabled = false;
		fade.duration = 0.3f;
		// The manager under uiRoot has one entry, the piggy-bank deposit label, shown for 1
		// second. Its window is a WindowTweener on the label that lists the label itself.
		LiveSceneLabelsManager labels = Add<LiveSceneLabelsManager>(Node("LiveSceneLabels", uiRoot));
		labels.labelDuration = 1f;
		labels.liveSceneLabels = new[] { new LiveSceneLabelsManager.SceneLabelData {
			sceneLabelID = LiveSceneLabelsManager.SceneLabelID.PIGGYBANK, windowTeeneer = Window(deposit.gameObject, deposit.gameObject), sceneLabel = deposit } };
	}

	/// <summary>Half of the broken pig: hidden until the break, then played.</summary>
	static UIPlayTween PigHalf(string name, GameObject parent)
	{
		GameObject half = Node(name, parent);
		// The fall is a 0.5 second TweenPosition, disabled so it waits. The caller keeps the
		// UIPlayTween on the same object to play it.
		TweenPosition fall = Add<TweenPosition>(half);
		fall.enabled = false;
		fall.duration = 0.5f;
		return Add<UIPlayTween>(half);
	}

	/// <summary>A time-limited offer: its scene button with the countdown, and its panel that buys the product.</summary>
	static OfferButton ShopOffer(string name, Ids product, int hoursToStart, bool onlyForNonBuyers, params Ids[] oldProducts)
	{
		// Each offer gets a panel under panels and a button under sceneButtons whose click opens
		// that panel. Both show a TimeLabel, one on the button and one in the panel content, and
		// the button holds a reference to the panel.
		GameObject panelObject = Node(name + "Panel", panels);
		GameObject content = Window(panelObject, "Content").ElementList[0].gameObject;
		OfferPanel panel = Add<OfferPanel>(panelObject);
		panel.OfferProduct = product;
		panel.OldProducts = new List<Ids>(oldProducts);
		// The name becomes the analytics view string in upper case: "StarterPack" gives
		// "STARTERPACK", and "CasinoOffer" gives "CASINOOFFER".
		panel.GoogleAnalyticsViewString = name.ToUpperInvariant();
		panel.PriceLabel = Label("PriceLabel", content);
		panel.OldPriceLabel = Label("OldPriceLabel", content);
		panel.BuyButton = Button(Node("BuyButton", content), panel, "BuyOffer");
		panel.CloseButton = Button(Node("CloseButton", content), panel, "ClosePanel");
		GameObject go = Node(name + "Button", sceneButtons);
		Button(go, panel, "OpenPanel");
		OfferButton button = Add<OfferButton>(go);
		button.ProductiId = product;
		button.OfferName = name;
		// Both offers last 24 hours; of the two calls above, the casino offer starts at hour 48
		// and the starter pack at hour 0.
		button.OfferDurationHours = 24;
		button.HoursFromFirstPlayToOfferStart = hoursToStart;
		button.ShouldCheckPlayerNotBuyerBeforeOffer = onlyForNonBuyers;
		button.OfferTimeLabel = Label("TimeLabel", go);
		button.OfferTimePanelLabel = Label("TimeLabel", content);
		button.OfferPanel = panel;
		return button;
	}

	static void BuildPaywall()
	{
		// The card that PaywallManager.Add puts in the investments table for each tier.
		GameObject card = Node("PaywallItem");
		// The card is built as a root object with no parent, 300 units high, and is turned into a
		// prefab at the end of this block.
		Add<UIWidget>(card).height = 300;
		Add<UIDragScrollView>(card);
		PaywallItem item = Add<PaywallItem>(card);
		// Each Set fills a private field by name, so a misspelled field throws ArgumentException
		// while the scene is being built.
		Set(item, "_header", Label("HeaderLabel", card));
		Set(item, "_lock", Node("Lock", card));
		GameObject start = Node("Start", card);
		Set(item, "_startWidget", start);
		Set(item, "_startAmountLabel", Label("AmountLabel", start));
		// The card's start, speed-up, complete and claim buttons call StartPaperwork, WatchVideo,
		// CompleteBucks and Claim on the item.
		Button(Node("StartButton", start), item, "StartPaperwork");
		GameObject completing = Node("Completing", card);
		Set(item, "_completingWidget", completing);
		UIButton speedUp = Button(Node("SpeedUpButton", completing), item, "WatchVideo");
		Set(item, "_completingSpeedUpButton", speedUp);
		Set(item, "_adTypeSprite", Add<UISprite>(Node("AdTypeSprite", speedUp.gameObject)));
		Set(item, "_speedUpLabel", Label("SpeedUpLabel", speedUp.gameObject));
		UIButton complete = Button(Node("CompleteButton", completing), item, "CompleteBucks");
		Set(item, "_completingCompleteButton", complete);
		Set(item, "_completePremiumCoinsLabel", Label("BucksLabel", complete.gameObject));
		GameObject claim = Node("Claim", card);
		Set(item, "_claimWidget", claim);
		Button(Node("ClaimButton", claim), item, "Claim");
		Set(item, "_completeWidget", Node("Complete", card));
		GameObject bar = Node("ProgressBar", card);
		Set(item, "_progressBar", Add<UIProgressBar>(bar));
		Set(item, "_progressBarClock", Add<UISprite>(Node("Clock", bar)));
		Set(item, "_progressBarTimeLabel", Label("TimeLabel", bar));
		Set(item, "_progressBarCompletedLabel", Label("CompletedLabel", bar));
		Set(item, "_roomNameLabel", Label("RoomNameLabel", card));
		Set(item, "_casinoTicketsLabel", Label("CasinoTicketsLabel", card));
		// Node names come from the field names through ShopFieldName, so "_currentIcon" gives a
		// node named "CurrentIcon".
		foreach (string sprite in new[] { "_roomSprite", "_currentIcon", "_objectiveIcon" }) Set(item, sprite, Add<UISprite>(Node(ShopFieldName(sprite), card)));
		Set(item, "_objectiveLockIcon", Node("ObjectiveLockIcon", card));
		Set(item, "_objectiveUnlockIcon", Node("ObjectiveUnlockIcon", card));
		// PaywallManager on managers keeps the PaywallItem of the prefab made from the card, not
		// the one on the card built here.
		Set(managers.GetComponent<PaywallManager>(), "_paywallItemPrefab", PlayerLoop.MakePrefab(card).GetComponent<PaywallItem>());

		// The reward of a claimed tier.
		GameObject rewardObject = Node("PaywallRewardPanel", panels);
		PaywallRewardPanel reward = Add<PaywallRewardPanel>(rewardObject);
		reward.MenuNameTerm = "Menu/PaywallReward";
		WindowTweener window = Window(rewardObject, "Content");
		GameObject content = window.ElementList[0].gameObject;
		Set(reward, "_windowTweener", window);
		foreach (string sprite in new[] { "_rewardSprite", "_roomSprite" }) Set(reward, sprite, Add<UISprite>(Node(ShopFieldName(sprite), content)));
		foreach (string label in new[] { "_roomNameLabel", "_rewardHeaderLabel", "_congratulationsHeaderLabel", "_congratulationsLabel", "_headerLabel", "_jackpotLabel", "_casinoTicketsLabel" })
			Set(reward, label, Label(ShopFieldName(label), content));
		UIButton accept = Button(Node("AcceptButton", content), reward, "AcceptReward");
		// AcceptReward runs first and ClosePanel second, in the order they were added to onClick.
		accept.onClick.Add(Call(reward, "ClosePanel"));
		Set(reward, "_buttonLabel", Label("Label", accept.gameObject));
		List<UISprite> locks = new List<UISprite>(), unlocks = new List<UISprite>(), sections = new List<UISprite>();
		// Each company name gets a Tier node with Lock and Unlock sprites, plus a Section between
		// each pair of tiers. With 4 names that gives Tier0 to Tier3 and Section0 to Section2; the
		// sections are children of content, not of a tier.
		for (int i = 0; i < Constants.PaywallConstantInfo.PaywallCompanyNames.Length; i++)
		{
			GameObject tier = Node("Tier" + i, content);
			locks.Add(Add<UISprite>(Node("Lock", tier)));
			unlocks.Add(Add<UISprite>(Node("Unlock", tier)));
			if (i > 0) sections.Add(Add<UISprite>(Node("Section" + (i - 1), content)));
		}
		Set(reward, "_rewardLockSprite", locks);
		Set(reward, "_rewardUnlockSprite", unlocks);
		Set(reward, "_sections", sections);
		InvestmentsPanel investments = hud.InvestmentsPanel;
		// The link is made only when the HUD already has an InvestmentsPanel. When it is null, the
		// reward panel is not attached to it here.
		if (investments != null) investments.PaywallRewardPanel = reward;
	}

	/// <summary>"_roomSprite" → "RoomSprite".</summary>
	static string ShopFieldName(string field) => char.ToUpperInvariant(field[1]) + field.Substring(2);
}
