// The Gameplay scene's casino (see Gameplay.cs): the slots menu panel, the full-screen slot machine (SlotsTabFull) with its
// free, standard and premium spins, the prize table, and the classic pair of slot machines with their win panel.
using System.Collections.Generic;
using InterfaceV2;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the prize table before either machine because the full-screen machine's PrizesButton
	/// and both classic PrizeButtons open its window; the not-enough-premium window and label are
	/// looked up once and shared by all three machines.
	/// </summary>
	static partial void BuildCasino()
	{
		// Found by name under panels, so 12NotEnoughPremiumPanel must already exist with a
		// DescriptionLabel child; if it is absent, Find returns null and the following call
		// throws.
		GameObject notEnough = panels.transform.Find("12NotEnoughPremiumPanel").gameObject;
		WindowTweener notEnoughWindow = notEnough.GetComponent<WindowTweener>();
		UILabelLocalizedWithValues notEnoughLabel = notEnough.transform.Find("DescriptionLabel").GetComponent<UILabelLocalizedWithValues>();

		// The prize table, opened from both machines' prize buttons.
		GameObject prizesObject = Node("SlotsPrizesPanel", panels);
		WindowTweener prizesWindow = Window(prizesObject, "Content");
		// The window's first element is its content object, and the titles, rows and accept button
		// are built under it.
		GameObject table = prizesWindow.ElementList[0].gameObject;
		SlotsPrizesPanel prizes = Add<SlotsPrizesPanel>(prizesObject);
		prizes.PremiumTitleTerm = "Slots/PremiumTitle";
		prizes.OddsTitleTerm = "Slots/OddsTitle";
		prizes.StandardTitleTerm = "Slots/StandardTitle";
		prizes.PremiumCoinTerm = "Slots/PremiumCoin";
		prizes.StandardPrize = "10";
		prizes.PremiumTitleLabel = Label("PremiumTitle", table);
		prizes.OddsTitleLabel = Label("OddsTitle", table);
		prizes.StandardTitleLabel = Label("StandardTitle", table);
		// Builds one row per entry of the standard casino table, and each row adds one label to
		// each of the three lists in the same order. With 6 entries this makes Row0 to Row5 and
		// six more labels in every list.
		for (int i = 0; i < GameValues.RewardsInfo.CasinoStandard.Count; i++)
		{
			GameObject row = Node("Row" + i, table);
			prizes.PremiumData.Add(Label("Premium", row));
			prizes.OddsData.Add(Label("Odds", row));
			prizes.StandardData.Add(Label("Standard", row));
		}
		GameObject accept = Node("AcceptButton", table);
		Button(accept, prizesWindow, "ClosePanel");
		prizes.AcceptButtonLabel = Label("Label", accept, "OK");

		// The full-screen machine: its window shows "Content"; the component stays on the always active object, where its
		// countdown and lights run.
		GameObject slotsObject = Node("SlotsTabFull", panels);
		SlotsTabFull slots = Add<SlotsTabFull>(slotsObject);
		slots.SlotsTweener = Window(slotsObject, "Content");
		// Every machine part below is parented to this content element, not to slotsObject.
		GameObject machine = slots.SlotsTweener.ElementList[0].gameObject;
		slots.StandardMachineSpriteName = "SlotMachineStandard";
		slots.PremiumMachineSpriteName = "SlotMachinePremium";
		slots.StandardMachineMarkerSpriteName = "SlotMarkerStandard";
		slots.PremiumMachineMarkerSpriteName = "SlotMarkerPremium";
		slots.LightsStandardPrefix = "LightsStandard";
		slots.LightsPremiumPrefix = "LightsPremium";
		GameObject background = Node("Background", machine);
		Add<UISprite>(background);
		slots.SlotsBackgroundPlayTween = PlayTween(background);
		Button(background, slots, "BackgroundTap");
		GameObject machineSprite = Node("Machine", machine);
		slots.MachineSprite = Add<UISprite>(machineSprite);
		// Fades the machine to alpha 0 over 0.3 s in group 1, apart from the group-0 tweens of the
		// reel and reward, because an NGUI play tween drives only tweens whose group matches its
		// own.
		Tween<TweenAlpha>(machineSprite, 0.3f, 1).to = 0f;
		slots.MachinePlayTween = PlayTween(machineSprite);
		GameObject shadow = Node("Shadow", machine);
		Tween<TweenAlpha>(Add<UISprite>(shadow).gameObject, 0.3f, 1).to = 0f;
		slots.MachineShadowPlayTween = PlayTween(shadow);
		GameObject marker = Node("Marker", machine);
		slots.MachineMarkerSprite = Add<UISprite>(marker);
		slots.MachineMarkerPlayTween = PlayTween(marker);
		slots.SlotSpinsNumberLabel = Label("SpinsLabel", marker);
		slots.MachineMarkerTextPlayTween = PlayTween(slots.SlotSpinsNumberLabel.gameObject);
		slots.MachineLeverPlayTween = PlayTween(Node("Lever", machine));
		GameObject lights = Node("Lights", machine);
		slots.MachineLightsSprite = Add<UISprite>(lights);
		slots.LightsPlayTween = PlayTween(lights);
		slots.MachineBackLights = Node("BackLights", machine);
		// One full turn around z (to −360°). Its duration is copied from LightsIdleDuration at
		// build time, so a later change to that field does not retime this tween.
		Tween<TweenRotation>(slots.MachineBackLights, slots.LightsIdleDuration, 0).to = new Vector3(0, 0, -360);
		// The reel: its items scroll by while the carousel tween runs; the tween's end stops the spin (EndSpin).
		GameObject carousel = Node("Carousel", machine);
		// Slides the reel down four item heights in 3 s. With an item height of 100 it ends at y =
		// −400; the height is read now, at build time.
		Tween<TweenPosition>(carousel, 3f, 0).to = new Vector3(0, -4 * slots.MachineCarouselItemHeight, 0);
		// Because the play tween resets on play, each spin starts the reel again from its starting
		// position rather than from where the last spin left it.
		slots.MachineCarouselPlayTween = PlayTween(carousel, Call(slots, "EndSpin"));
		slots.MachineCarouselGrid = Add<UIGrid>(Node("Grid", carousel));
		for (int i = 0; i < 5; i++) Add<UISprite>(Node("Item" + i, slots.MachineCarouselGrid.gameObject));
		// The prize won: it grows out of the reel, then the background tap hands it over (RewardShown allows that).
		GameObject reward = Node("RewardItem", machine);
		slots.RewardItemSprite = Add<UISprite>(reward);
		// Grows the prize to 1.5 times on x and y in 0.5 s; its play tween is not stored, and only
		// its finish callback ties it to the machine.
		Tween<TweenScale>(reward, 0.5f, 0).to = new Vector3(1.5f, 1.5f, 1f);
		PlayTween(reward, Call(slots, "RewardShown"));
		slots.RewardTextTitle = Label("RewardTitle", machine, "You won!").gameObject;
		slots.RewardTextDescription = Label("RewardDescription", machine).gameObject;
		slots.RewardTextTapToContinue = Label("TapToContinue", machine, "Tap to continue").gameObject;
		// Each reward text gets its own resetting play tween with no finish callback.
		foreach (GameObject text in new[] { slots.RewardTextTitle, slots.RewardTextDescription, slots.RewardTextTapToContinue }) PlayTween(text);
		slots.BackButtonGameObject = Button(Node("BackButton", machine), slots, "CloseTab").gameObject;
		slots.CoinsGameObject = Node("Coins", machine);
		Label("Label", slots.CoinsGameObject);
		slots.PremiumCoinsGameObject = Button(Node("Bucks", machine), slots, "BuyMorePremium").gameObject;
		Label("Label", slots.PremiumCoinsGameObject);
		slots.PrizeButtonGameObject = Button(Node("PrizesButton", machine), prizesWindow, "OpenPanel").gameObject;
		slots.FreeStandardButtonGameObject = Button(Node("FreeSpinButton", machine), slots, "BuyFreeSpin").gameObject;
		slots.FreeStandardLabelGameObject = Label("FreeLabel", slots.FreeStandardButtonGameObject, "Free spin").gameObject;
		slots.FreeSpinTextGameObject = Label("NextFreeLabel", slots.FreeStandardButtonGameObject, "Next free spin in").gameObject;
		slots.FreeSpinTimeGameObject = Label("TimeLabel", slots.FreeStandardButtonGameObject).gameObject;
		slots.BuyStandardButtonGameObject = Button(Node("BuySpinButton", machine), slots, "BuyStandardSpin").gameObject;
		// The price text is built once from StandardSpinCost: a cost of 10 gives "1 spin: 10
		// bucks", and a later change to the cost leaves the label as built.
		Label("Label", slots.BuyStandardButtonGameObject, "1 spin: " + slots.StandardSpinCost + " bucks");
		slots.BuyStandardX10ButtonGameObject = Button(Node("BuySpinX10Button", machine), slots, "BuyStandardSpinX10").gameObject;
		Label("Label", slots.BuyStandardX10ButtonGameObject, "10 spins: " + slots.StandardSpinX10Cost + " bucks");
		slots.BuyPremiumButtonGameObject = Button(Node("BuyPremiumSpinButton", machine), slots, "BuyPremiumSpin").gameObject;
		slots.BuyPremiumButtonPriceLabel = Label("PriceLabel", slots.BuyPremiumButtonGameObject);
		slots.BuyPremiumX10ButtonGameObject = Button(Node("BuyPremiumSpinX10Button", machine), slots, "BuyPremiumSpinX10").gameObject;
		slots.BuyPremiumX10ButtonPriceLabel = Label("PriceLabel", slots.BuyPremiumX10ButtonGameObject);
		slots.TapToSpinGameObject = Button(Node("TapToSpin", machine), slots, "TryToStartSpin").gameObject;
		Label("Label", slots.TapToSpinGameObject, "Tap to spin");
		slots.NotEnoughPremiumPanel = notEnoughWindow;
		slots.NotEnoughPremiumLabel = notEnoughLabel;
		hud.SlotsTabFull = slots;

		// The menu's casino panel: a machine of each kind to open.
		SlotsPanel slotsPanel = MenuPanel<SlotsPanel>("SlotsPanel", "Menu/Slots");
		slotsPanel.SlotsTabFull = slots;
		// Both menu buttons open the same SlotsTabFull, one through OpenStandardSlot and one
		// through OpenPremiumSlot.
		slotsPanel.StandardSprite = Add<UISprite>(Button(Node("StandardSlotButton", slotsPanel.gameObject), slots, "OpenStandardSlot").gameObject);
		slotsPanel.PremiumSprite = Add<UISprite>(Button(Node("PremiumSlotButton", slotsPanel.gameObject), slots, "OpenPremiumSlot").gameObject);

		// The classic pair of machines in the same panel: premium on the left, standard (with its free spin) on the right.
		// Tapping a machine enlarges it and enables its buttons; its arrow puts both back.
		GameObject classic = Node("ClassicSlots", slotsPanel.gameObject);
		// Starts at half width on x. The 0.3 s scale tween sets no from or to here, and its finish
		// calls HideClosedSlot on the scaler.
		classic.transform.localScale = new Vector3(0.5f, 1f, 1f);
		TweenScale scale = Tween<TweenScale>(classic, 0.3f, 0);
		SlotsScaleTweener scaler = Add<SlotsScaleTweener>(classic);
		scale.onFinished.Add(Call(scaler, "HideClosedSlot"));
		GameObject winObject = Node("CasinoWinPanel", panels);
		WindowHandler winHandler = Add<WindowHandler>(winObject);
		// The win panel is shown through a WindowHandler; its window's first element holds the
		// title, description, sprite and collect button.
		winHandler.WindowToShow = Window(winObject, "WindowBackground");
		GameObject winWindow = winHandler.WindowToShow.ElementList[0].gameObject;
		Label("TitleLabel", winWindow, "You won!");
		Label("DescriptionLabel", winWindow);
		Add<UISprite>(Node("Sprite", winWindow));
		CasinoWinPanel win = Add<CasinoWinPanel>(winObject);
		GameObject confirm = Node("ConfirmButton", winWindow);
		// Click callbacks run in the order added, so ActivateReward runs before PlayReverse on the
		// handler.
		Button(confirm, win, "ActivateReward").onClick.Add(Call(winHandler, "PlayReverse"));
		Label("Label", confirm, "Collect");
		// Left is premium with the premium table, right is standard; both share one win panel, one
		// not-enough window and one prize table.
		SlotsTab premium = ClassicSlot("LeftSlot", classic, true, GameValues.RewardsInfo.CasinoPremium, win, notEnoughWindow, notEnoughLabel, prizesWindow);
		SlotsTab standard = ClassicSlot("RightSlot", classic, false, GameValues.RewardsInfo.CasinoStandard, win, notEnoughWindow, notEnoughLabel, prizesWindow);
		scaler.leftSlot = premium.gameObject;
		scaler.rightSlot = standard.gameObject;
		Button(premium.gameObject, scaler, "ToggleLeftSlot");
		Button(standard.gameObject, scaler, "ToggleRightSlot");
		scaler.leftArrow = Button(Node("LeftArrow", classic), scaler, "ToggleLeftSlot").gameObject;
		scaler.rightArrow = Button(Node("RightArrow", classic), scaler, "ToggleRightSlot").gameObject;
		// PrizeButton is found by the name ClassicSlot gives it. These buttons all start disabled,
		// and the scaler receives them here so that it can switch them.
		scaler.leftPrizeButton = premium.transform.Find("PrizeButton").GetComponent<UIButton>();
		scaler.leftBuyButton = premium.BuyButton.GetComponent<UIButton>();
		scaler.rightPrizeButton = standard.transform.Find("PrizeButton").GetComponent<UIButton>();
		scaler.rightBuyButton = standard.BuyButton.GetComponent<UIButton>();
		// Only the standard machine's free button is given to the scaler; the premium machine's
		// FreeButton is built but not passed on.
		scaler.rightBuyFreeButton = standard.FreeButton.GetComponent<UIButton>();
	}

	/// <summary>A classic machine, its prize table the inspector's copy of the game's casino table; its buttons start disabled.</summary>
	static SlotsTab ClassicSlot(string name, GameObject parent, bool premium, List<Reward> prizeTable, CasinoWinPanel win,
		WindowTweener notEnough, UILabelLocalizedWithValues notEnoughLabel, WindowTweener prizesWindow)
	{
		GameObject go = Node(name, parent);
		SlotsTab slot = Add<SlotsTab>(go);
		foreach (Reward prize in prizeTable)
		{
			// Copies the table entries in order, so PrizeList entry i is table entry i. If
			// InverseOdds holds a fraction, the int cast drops it, for example 12.7 becomes 12.
			slot.PrizeList.Add(new SlotsTab.CasinoPrize { RewardType = prize.PowerUpType, ModifierValue = prize.ModifierValue, SpriteName = prize.SpriteName,
				InverseOdds = (int)prize.InverseOdds, EffectDescriptionTerm = prize.EffectDescriptionTerm, PowerDuration = prize.Duration,
				CancelIncrease = prize.CancelBonus, CountForTask = prize.CountForTask });
		}
		slot.MinMaxTimeSpinning = new Vector2(2f, 3f);
		slot.TimeShowingSpriteWhileSpinning = 0.1f;
		// This must be set before the buy label below, which reads it; the standard label becomes
		// "10 bucks". Both machines cost 10 per spin.
		slot.SpinCost = 10;
		slot.PremiumSpin = premium;
		GameObject sprite = Node("PrizeSprite", go);
		slot.PrizeSprite = Add<UISprite>(sprite);
		Tween<TweenScale>(sprite, 0.25f, 0).to = new Vector3(1.2f, 1.2f, 1f);
		slot.SpriteAnimation = Add<EMSpriteAnimation>(sprite);
		// The prize animation starts disabled, so it does not run until something enables it.
		slot.SpriteAnimation.enabled = false;
		slot.WinPanel = win;
		slot.BuyButton = Button(Node("BuyButton", go), slot, "SpinPrize").gameObject;
		slot.BuyButtonLabel = Label("Label", slot.BuyButton, premium ? "" : slot.SpinCost + " bucks");
		slot.FreeButton = Button(Node("FreeButton", go, false), slot, "SpinPrize").gameObject;
		Label("Label", slot.FreeButton, "Free spin");
		slot.BlockPanel = Node("BlockPanel", go, false);
		slot.NotEnoughPremiumPanel = notEnough;
		slot.NotEnoughPremiumLabel = notEnoughLabel;
		// PrizeButton is created inline here and, along with the buy and free buttons, starts
		// disabled.
		foreach (GameObject button in new[] { Button(Node("PrizeButton", go), prizesWindow, "OpenPanel").gameObject, slot.BuyButton, slot.FreeButton })
			button.GetComponent<UIButton>().isEnabled = false;
		return slot;
	}

	/// <summary>A tween of the given group that waits to be played (scene tweens start disabled).</summary>
	static T Tween<T>(GameObject go, float duration, int group) where T : UITweener
	{
		// The tween is disabled at once so it does not start by itself. From and to keep their
		// defaults; the caller sets them on the returned tween, as the .to assignments do.
		T tween = Add<T>(go);
		tween.enabled = false;
		tween.duration = duration;
		tween.tweenGroup = group;
		return tween;
	}

	/// <summary>A UIPlayTween that restarts its object's tweens on each play and calls onFinished when they end.</summary>
	static UIPlayTween PlayTween(GameObject go, params EventDelegate[] onFinished)
	{
		// With no onFinished arguments, params passes an empty array and AddRange adds no
		// callback. resetOnPlay rewinds the object's tweens before each play.
		UIPlayTween play = Add<UIPlayTween>(go);
		play.resetOnPlay = true;
		play.onFinished.AddRange(onFinished);
		return play;
	}
}
