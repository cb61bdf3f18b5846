// The Gameplay scene, built in code (see Scenes.cs): the frame that every job hangs on. Each area of the scene that a group
// of jobs adds to has its own file and its own partial method, called below in the order of the hierarchy.
using System.Collections.Generic;
using InterfaceV2;
using UnityEngine;

public static partial class Scenes
{
	// The scene's well-known objects, shared with the area files.
	static GameObject logic, levelObject, managers, avatar, room, uiRoot, gameplayHud, header, sceneButtons, panels, menu, menuPanels;
	/// <summary>
	/// hud, hud2 and tutorial are set inside BuildGameplay before the builders that read them run.
	/// BuildMenu, MenuPanel and BuildCorePanels attach panels and buttons to hud, and the area
	/// files read these fields too.
	/// </summary>
	static HUDManager hud;
	static HUDManagerV2 hud2;
	static TutorialController tutorial;

	/// <summary>
	/// An area file that supplies no body for one of these partial methods turns its call in
	/// BuildGameplay into nothing, since C# drops calls to partial methods that have no
	/// implementation.
	/// </summary>
	static partial void BuildMails();
	static partial void BuildRewards();
	static partial void BuildCasino();
	static partial void BuildShop();
	static partial void BuildAvatar();
	static partial void BuildRoom();
	static partial void BuildSettings();
	static partial void BuildAds();

	/// <summary>
	/// The order of these steps matters. BuildRoom finds the BubbleController under logic, so the
	/// bubble node must come first. BuildSceneButtons reads the DronLauncher on levelObject.
	/// BuildMenu needs hud. BuildCorePanels looks up the header's StatsButton and News/NewsButton,
	/// so BuildHeader must run before it.
	/// </summary>
	static void BuildGameplay()
	{
		// Awake runs root by root, in this order: LevelManager first, as HUDManager and PaywallManager read its SINGLETON.
		logic = Node("GameLogic");
		levelObject = Node("LevelManager", logic);
		Add<LevelManager>(levelObject);
		Add<InputController>(levelObject);
		Add<CasinoFirstSpinOfDayChecker>(levelObject);
		Add<CardSelectionLauncher>(levelObject);
		Add<DronLauncher>(levelObject);
		Add<SleepModeDetector>(levelObject).TimeToSleepMode = 60f;
		Add<CoinBonusController>(levelObject);
		Add<CloseMainMenuChecker>(levelObject);
		Add<NGUISocialButtons>(levelObject);
		Add<DailyReward>(levelObject);
		BubbleController bubble = Add<BubbleController>(Node("BubbleController", logic));
		// The loop runs for i = 1, 2 and 3. Each list therefore gets three terms, for example
		// "Speech/Good1" to "Speech/Good3".
		for (int i = 1; i <= 3; i++)
		{
			bubble.GoodSpeechTerms.Add("Speech/Good" + i);
			bubble.BadSpeechTerms.Add("Speech/Bad" + i);
			bubble.IdleSpeechTerms.Add("Speech/Idle" + i);
		}
		managers = Node("Managers", logic);
		Add<InvestmentsManager>(managers).InvestmentTitleTerm = "Investments/Investment{0}";
		Add<PowerUpManager>(managers);
		TaskManager tasks = Add<TaskManager>(managers);
		tasks.MoneyGatheringTerm = "Tasks/MoneyGathering";
		tasks.TapCountTerm = "Tasks/TapCount";
		tasks.PickUpgradeTerm = "Tasks/PickUpgrade";
		tasks.BoxOpenedTerm = "Tasks/BoxOpened";
		tasks.InvestmentQuantityTerm = "Tasks/InvestmentQuantity";
		// Each Vector2 here holds a pair with the smaller number first. For taps that is 20 and
		// 100.
		tasks.MinMaxInvestmentQuantity = new Vector2(1, 5);
		tasks.MinMaxPremiumUnboxed = new Vector2(1, 3);
		tasks.MinMaxIncreaseMoneyPercentage = new Vector2(10, 50);
		tasks.MinMaxTap = new Vector2(20, 100);
		tasks.MinMaxPickLevels = new Vector2(1, 3);
		tasks.MinMaxBoxOpened = new Vector2(1, 3);
		StatsManager stats = Add<StatsManager>(managers);
		stats.TimeLabelTerm = "Stats/TimeLabel";
		stats.BonusTerm = "Stats/Bonus";
		stats.SecondTerm = "Common/PerSecond";
		InGameAchievementManager achievements = Add<InGameAchievementManager>(managers);
		achievements.TitleTerm = "Achievements/Achievement{0}Title";
		achievements.DescriptionTerm = "Achievements/Achievement{0}Description";
		Add<PaywallManager>(managers);
		Add<RoomElementHandlerManager>(managers);
		Add<UnboxPremiumDayLimitChecker>(managers).SecondsToCheck = 60f;
		Add<LeaderboardChecker>(managers).SecondsToCheck = 60f;
		Add<LocalNotificationsChecker>(managers);
		Add<PurchasesServer>(managers);
		// The FXPlayer node carries two AudioSource components next to the FXPlayer itself.
		GameObject sounds = Node("FXPlayer", managers);
		Add<AudioSource>(sounds);
		Add<AudioSource>(sounds);
		Add<FXPlayer>(sounds);

		// avatar and room are root nodes with no parent. They must be assigned before BuildAvatar
		// and BuildRoom, which read these fields.
		avatar = Node("Avatar");
		room = Node("Room");
		BuildAvatar();
		BuildRoom();

		uiRoot = Node("UI Root");
		Add<UIRoot>(uiRoot);
		Add<UIPanel>(uiRoot);
		hud = Add<HUDManager>(uiRoot);
		hud.PerSecTerm = "Common/PerSecond";
		hud.SecondsToUpdateAdditiveMoney = 1f;
		PopupController popups = Add<PopupController>(uiRoot);
		NotificationIconController badges = Add<NotificationIconController>(uiRoot);
		GameObject camera = Node("Camera", uiRoot);
		Add<Camera>(camera).tag = "MainCamera";
		// fallThrough is a static field, so it is cleared here instead of being left with whatever
		// an earlier scene set.
		UICamera.fallThrough = null;
		Add<UICamera>(camera);
		hud2 = Add<HUDManagerV2>(Node("HUDManagerV2", uiRoot));
		gameplayHud = Node("GameplayHUD", uiRoot);
		BuildHeader(badges);
		BuildSceneButtons();
		BuildCoinSpawner();
		BuildMenu();
		// panels must exist before BuildCorePanels and Popup, which put their windows under it.
		panels = Node("Panels", gameplayHud);
		BuildCorePanels(popups);
		BuildTutorial();
		// The avatar's speech bubble, above the scene.
		bubble.Bubble = Node("Bubble", uiRoot);
		bubble.BubbleLabel = Label("BubbleLabel", bubble.Bubble);
		// Each name serves twice. Set receives the field name with its underscore, while the node
		// drops it, so "_coinParticles" gives a node called "coinParticles".
		foreach (string particles in new[] { "_coinParticles", "_coinParticlesBack", "_billParticles", "_billParticlesBack", "_casinoTicketsParticles" })
			Set(hud, particles, Add<ParticleSystem>(Node(particles.TrimStart('_'), uiRoot)));
		GameObject unboxed = Node("UnboxedPremiumLabel", uiRoot);
		Add<UILabel>(unboxed);
		Add<UILabelLocalizedWithValues>(unboxed).LocalizedTerm = "HUD/UnboxedPremium";
		Window(unboxed, unboxed);
		Add<TweenerTimer>(unboxed).TimeToFade = 2f;

		// The area builders run last, so managers, sceneButtons, panels, hud and the other shared
		// objects already exist when they add to them.
		BuildMails();
		BuildRewards();
		BuildCasino();
		BuildShop();
		BuildSettings();
		BuildAds();
	}

	/// <summary>
	/// badges is the NotificationIconController on the UI Root. The header's badge icons are
	/// registered with it here.
	/// </summary>
	static void BuildHeader(NotificationIconController badges)
	{
		header = Node("Header", gameplayHud);
		GameObject money = Node("CurrentMoney", header);
		Add<UIButton>(money);
		Add<ControlEnableButton>(money);
		Label("CurrentMoneyLabel", money, "0");
		Label("Label", Node("AdditiveMoney", header));
		GameObject bucks = Node("PremiumCoins", header);
		Add<UIButton>(bucks);
		Add<ControlEnableButton>(bucks);
		Label("PremiumCoinQuantity", bucks, "0");
		// OverlayText groups the three power-up countdown labels. Each label carries its own timer
		// component.
		GameObject overlay = Node("OverlayText", header);
		UILabel investmentTime = Label("PowerUpRemainingTimeLabel", overlay);
		Add<PowerUpTimeInvestmentLabel>(investmentTime.gameObject);
		GameObject tapMultiplier = Node("PowerUpTapMultiplierRemainingTime", overlay);
		Add<PowerUpTimeTapMultiplierLabel>(Label("EffectLabel", tapMultiplier).gameObject);
		Add<PowerUpTimeTurboMinerLabel>(Label("PowerUpTurboMinerRemainingTimeLabel", overlay).gameObject);
		GameObject coins = Node("OverCoinsPanel", header);
		Add<UISprite>(Node("CoinSprite", coins));
		Add<UISprite>(Node("PremiumSprite", coins));
		Add<UIButton>(Node("StatsButton", header));
		Add<UIButton>(Node("NewsButton", Node("News", header)));
		GameObject superCharge = Node("SuperChargeButton", header);
		Add<UIButton>(superCharge);
		Add<UIButton>(Node("Icon", superCharge));
		// Each badge starts inactive and goes into badges.Icons in the order of this array:
		// achievements, casino, tasks.
		foreach (string badge in new[] { "AchievementsBadge", "CasinoBadge", "TasksBadge" })
		{
			GameObject icon = Node(badge, header);
			Add<UISprite>(icon);
			icon.SetActive(false);
			badges.Icons.Add(icon);
		}
	}

	static void BuildSceneButtons()
	{
		sceneButtons = Node("SceneButtons", gameplayHud);
		GameObject dronObject = Node("5Dron", sceneButtons);
		Add<UISprite>(dronObject);
		Dron dron = Add<Dron>(dronObject);
		dron.Speed = 300f;
		// The special-delivery values are twice the normal ones: 600 against 300 for speed, and
		// 400 against 200 for leave acceleration.
		dron.SpeedSpecialDelivery = 600f;
		dron.LeaveAcceleration = 200f;
		dron.LeaveAccelerationSpecialDelivery = 400f;
		dron.MinMaxTimeToLeave = new Vector2(8, 12);
		GameObject boxObject = Node("Box", dronObject);
		Add<UISprite>(boxObject);
		Label("NameLabel", boxObject);
		GameObject hold = Node("HoldSprite", boxObject);
		// The hold animation starts disabled and only the EMSpriteAnimation component is switched
		// off.
		Add<EMSpriteAnimation>(hold).enabled = false;
		Add<DronBoxHoldAnimation>(hold);
		DronBox box = Add<DronBox>(boxObject);
		box.Weight = 1f;
		box.FallSpeed = 400f;
		box.HoldColor = Color.green;
		box.HoldY = 100;
		box.NormalY = 0;
		box.TapLabelTerm = "Box/Tap";
		box.PressLabelTerm = "Box/Press";
		box.HoldLabelTerm = "Box/Hold";
		box.SpecialDeliveryCount = "Box/SpecialDeliveryCount";
		box.LastSpecialDeliveryBox = "Box/LastSpecialDeliveryBox";
		dron._Box = box;
		levelObject.GetComponent<DronLauncher>().DronElement = dron;
		SceneElement offline = SceneButton("OfflineIncomeButton", UIButtonListener.Mode.Open, HUDManagerV2.PanelType.OffLineEarningsPanel);
		Set(hud2, "_offLineIncomeButton", offline);
	}

	/// <summary>
	/// The three coin prefabs share CoinPrefab. The casino one is built separately here because
	/// SpawnedCasino also needs its quantity label and its pop tween.
	/// </summary>
	static void BuildCoinSpawner()
	{
		CoinSpawnController spawner = Add<CoinSpawnController>(Node("CoinSpawner", gameplayHud));
		spawner.CoinPrefab = CoinPrefab<SpawnedMoney>("SpawnedMoney");
		spawner.BigCoinPrefab = CoinPrefab<SpawnedMoney>("SpawnedBigMoney");
		spawner.PremiumPrefab = CoinPrefab<SpawnedPremium>("SpawnedPremium");
		GameObject casino = Node("SpawnedCasino");
		Add<UISprite>(casino);
		UILabel tickets = Label("Quantity", casino);
		TweenScale pop = Add<TweenScale>(casino);
		pop.enabled = false;
		pop.duration = 0.5f;
		SpawnedCasino spawned = Add<SpawnedCasino>(casino);
		Set(spawned, "_casinoTicketsQuantity", tickets);
		Set(spawned, "_casinoTicketsTweener", pop);
		// The casino node is made without a parent and then turned into the spawner's prefab.
		spawner.CasinoPrefab = PlayerLoop.MakePrefab(casino);
	}

	/// <summary>
	/// T must derive from SpawnedCoin. Every coin prefab gets the same motion values, and its
	/// AfterDirectionSpeedCurve is a new curve with no keys.
	/// </summary>
	static GameObject CoinPrefab<T>(string name) where T : SpawnedCoin
	{
		GameObject coin = Node(name);
		Add<UISprite>(coin);
		Label("Label", coin);
		T spawned = Add<T>(coin);
		spawned.Speed = 1500f;
		spawned.AlphaSpeed = 1f;
		spawned.MinimumSize = 0.5f;
		spawned.AfterDirectionSpeed = 300f;
		spawned.AfterDirectionSpeedCurve = new AnimationCurve();
		return PlayerLoop.MakePrefab(coin);
	}

	/// <summary>
	/// BuildMenu must run after hud is set and before any MenuPanel call. It creates menu,
	/// menuPanels and menuButtons, and MenuPanel reads all three.
	/// </summary>
	static void BuildMenu()
	{
		menu = Node("Menu", gameplayHud);
		TweenPosition slide = Add<TweenPosition>(menu);
		slide.enabled = false;
		slide.duration = 0.3f;
		MenuPanelMovingWidgetTweener mover = Add<MenuPanelMovingWidgetTweener>(menu);
		// The menu's Y positions are -1024 before opening, 0 when open and 400 when expanded.
		mover.initialY = -1024;
		mover.openY = 0;
		mover.expandY = 400;
		mover.CloseMenuTime = 60;
		mover.CloseMenuCheckInterval = 5;
		mover.MenuPanelHeaderLabel = Label("HeaderLabel", menu);
		menuPanels = Node("Panels", menu);
		mover.MenuPanelsFather = menuPanels;
		hud.MovingPanel = mover;
		hud.CloseMenuButton = Button(Node("CloseButton", menu), mover, "Close");
		// menuButtons is assigned before the first MenuPanel call below, which puts each panel's
		// button under it.
		menuButtons = Node("MenuButtons", gameplayHud);
		hud.HUDButtonsTweener = Add<TweenAlpha>(menuButtons);
		hud.HUDButtonsTweener.enabled = false;

		InvestmentsPanel investments = MenuPanel<InvestmentsPanel>("InvestmentsPanel", "Menu/Investments");
		GameObject row = Node("InvestmentRow");
		foreach (string label in new[] { "TitleLabel", "QuantityLabel", "IncomeLabel", "OfflineLabel" }) Label(label, row);
		// BuyButton and OfflineButton each get a UIButton and a child "PriceLabel".
		foreach (string button in new[] { "BuyButton", "OfflineButton" }) Label("PriceLabel", Add<UIButton>(Node(button, row)).gameObject);
		investments.InvestmentRowPrefab = PlayerLoop.MakePrefab(row);
		Add<UITable>(Node("Table", investments.gameObject));
		GameObject shortfallPanel = Node("NotEnoughMoneyPanel", gameplayHud);
		GameObject shortfall = Node("DescriptionLabel", shortfallPanel);
		Add<UILabel>(shortfall);
		Add<UILabelLocalizedWithValues>(shortfall).LocalizedTerm = "Investments/NotEnoughMoney";
		investments.NotEnoughMoneyPanel = Window(shortfallPanel, shortfall, "Content");
		// The close button goes under the second element of the not-enough-money window's
		// ElementList, and it closes that window.
		Button(Node("CloseButton", investments.NotEnoughMoneyPanel.ElementList[1].gameObject), investments.NotEnoughMoneyPanel, "ClosePanel");
		ImprovementsPanel improvements = MenuPanel<ImprovementsPanel>("ImprovementsPanel", "Menu/Improvements");
		improvements.LevelLabel = Label("LevelLabel", improvements.gameObject);
		improvements.IncreaseLabel = Label("IncreaseLabel", improvements.gameObject);
		improvements.PriceLabel = Label("PriceLabel", improvements.gameObject);
		improvements.BuyButton = Button(Node("BuyButton", improvements.gameObject), improvements, "BuyPick");
		// The prestige: a reset window opened from the improvements panel, enabled at the level the code requires.
		GameObject resetObject = Node("ResetGamePanel", gameplayHud);
		WindowTweener resetWindow = Window(resetObject, "Content");
		GameObject resetContent = resetWindow.ElementList[0].gameObject;
		ResetGameConfirmation reset = Add<ResetGameConfirmation>(resetObject);
		reset.AreYouSureLabel = Label("AreYouSureLabel", resetContent, "Reset the game?").gameObject;
		reset.ReachLevelLabel = Label("ReachLevelLabel", resetContent, "Reach level 75 first").gameObject;
		// Confirm runs LevelManager.ResetGame first and then closes the window, because the
		// ClosePanel call is added to onClick after the one Button sets.
		reset.Button = Button(Node("ConfirmButton", resetContent), levelObject.GetComponent<LevelManager>(), "ResetGame");
		reset.Button.onClick.Add(Call(resetWindow, "ClosePanel"));
		Button(Node("CloseButton", resetContent), resetWindow, "ClosePanel");
		// Each time the window opens, UpdateValues runs on the confirmation, so the two labels and
		// the button reflect the state at that moment.
		resetWindow.OnOpen.Add(Call(reset, "UpdateValues"));
		Button(Node("ResetButton", improvements.gameObject), resetWindow, "OpenPanel");
		TasksPanel tasksPanel = MenuPanel<TasksPanel>("TasksPanel", "Menu/Tasks");
		tasksPanel.DescriptionLabel = Label("DescriptionLabel", tasksPanel.gameObject);
		tasksPanel.ProgressLabel = Label("ProgressLabel", tasksPanel.gameObject);
		tasksPanel.RewardLabel = Label("RewardLabel", tasksPanel.gameObject);
		tasksPanel.RewardSprite = Add<UISprite>(Node("RewardSprite", tasksPanel.gameObject));
		tasksPanel.ClaimButton = Button(Node("ClaimButton", tasksPanel.gameObject), tasksPanel, "ClaimReward");
		// The three menu panels are handed to hud after all of them exist.
		hud.InvestmentsPanel = investments;
		hud.ImprovementsPanel = improvements;
		hud.TasksPanel = tasksPanel;
		TaskScroller scroller = Add<TaskScroller>(Node("TaskLabel", gameplayHud));
		scroller.Label = Label("Label", scroller.gameObject);
		Set(hud, "_taskScroller", scroller);
	}

	static GameObject menuButtons;

	/// <summary>A menu panel under the menu's panels, with its button in the menu bar that shows it and opens the menu.</summary>
	static T MenuPanel<T>(string name, string term) where T : MenuPanel
	{
		T panel = Add<T>(Node(name, menuPanels));
		panel.MenuNameTerm = term;
		UIButton button = Button(Node(name.Replace("Panel", "Button"), menuButtons), menu.GetComponent<MenuPanelMovingWidgetTweener>(), "ShowPanel", panel.gameObject);
		button.onClick.Add(Call(menu.GetComponent<MenuPanelMovingWidgetTweener>(), "Open"));
		hud.HUDButtons.Add(button);
		return panel;
	}

	/// <summary>
	/// This needs header from BuildHeader. Transform.Find returns null for a missing child, so the
	/// .gameObject reads for StatsButton and News/NewsButton would throw if BuildHeader had not
	/// run.
	/// </summary>
	static void BuildCorePanels(PopupController popups)
	{
		WindowTweener sleep = Window(Node("7SleepWindow", panels), "Content");
		Label("SleepLabel", sleep.ElementList[0].gameObject, "Zzz... tap to wake up");
		Add<WindowHandler>(Node("7SleepPanel", panels)).WindowToShow = sleep;
		GameObject statsPanel = Node("5StatsPanel", panels);
		GameObject statsLabels = Node("StatsLabels", statsPanel);
		WindowTweener statsWindow = Window(statsPanel, statsLabels);
		// The stats button fills the labels through SetLabelValues before the window opens,
		// because the open call is added after it.
		Button(header.transform.Find("StatsButton").gameObject, managers.GetComponent<StatsManager>(), "SetLabelValues").onClick.Add(Call(statsWindow, "OpenPanel"));
		Button(Node("CloseButton", statsLabels), statsWindow, "ClosePanel");
		// The ten stat rows, numbered 1 to 10 in their names, each get one "Value" label under
		// StatsLabels.
		foreach (string stat in new[] { "1UnboxedPremiumLabel", "2DaysResetLabel", "3MinningTapsThisGameLabel", "4MinningTapsGlobalLabel", "5BoxesOpenedLabel",
			"6TasksCompletedLabel", "7GameResetsLabel", "8TotalCoinsBonusLabel", "9OfflineEarningMaxLabel", "10GameOpenTimeLabel" })
		{
			Label("Value", Node(stat, statsLabels));
		}
		GameObject notEnough = Node("12NotEnoughPremiumPanel", panels);
		GameObject description = Node("DescriptionLabel", notEnough);
		Add<UILabel>(description);
		Add<UILabelLocalizedWithValues>(description).LocalizedTerm = "Store/NotEnoughPremium";
		// C# evaluates arguments left to right, so the CloseButton node exists before Window is
		// called. It is not one of the window's elements until the next line adds it.
		Button(Node("CloseButton", notEnough), Window(notEnough, description, "Content"), "ClosePanel");
		notEnough.GetComponent<WindowTweener>().ElementList.Add(notEnough.transform.Find("CloseButton"));
		Add<NotEnoughPremiumPanel>(notEnough);
		GameObject daily = Node("24DailyRewardPanel", panels);
		Window(daily, "Content");
		// There is one sprite for each daily reward, named Reward0 upward. An empty Daily list
		// adds none.
		for (int i = 0; i < GameValues.RewardsInfo.Daily.Count; i++) Add<UISprite>(Node("Reward" + i, daily));
		Window(Node("4CardsPanel", panels), "Content");
		GameObject readySkip = Node("18ReadySkip", panels);
		Window(readySkip, Label("DescriptionLabel", readySkip).gameObject, "Content");
		Add<ReadySkipPanel>(readySkip).ReadySkipDescriptionTerm = "Store/ReadySkipDescription";
		hud.NewsPanelTweener = Window(Node("NewsPanel", panels), "Content");
		Label("NewsLabel", hud.NewsPanelTweener.ElementList[0].gameObject, "What's new");
		// The news content itself is the close button, so a tap anywhere on it closes the panel.
		Button(hud.NewsPanelTweener.ElementList[0].gameObject, hud.NewsPanelTweener, "ClosePanel");
		Button(header.transform.Find("News/NewsButton").gameObject, hud.NewsPanelTweener, "OpenPanel");
		// The offline-earnings, no-connection and no-video panels all follow one pattern. Each has
		// a window over "Content", a close button bound to its HUDManagerV2 panel type, and a
		// registration in hud2 by field name.
		OfflineEarningsPanel offline = Add<OfflineEarningsPanel>(Node("OfflineEarningsPanel", panels));
		offline.MenuNameTerm = "Menu/OfflineEarnings";
		offline.OfflineEarningsWindowTweener = Window(offline.gameObject, "Content");
		offline.OfflineEarningsPanelLabel = Label("AmountLabel", offline.OfflineEarningsWindowTweener.ElementList[0].gameObject);
		PanelCloseButton(offline.OfflineEarningsWindowTweener.ElementList[0].gameObject, HUDManagerV2.PanelType.OffLineEarningsPanel);
		Set(hud2, "_offlineEarningsPanel", offline);
		NoConnectionAvaliablePanel noConnection = Add<NoConnectionAvaliablePanel>(Node("NoConnectionPanel", panels));
		noConnection.MenuNameTerm = "Menu/NoConnection";
		noConnection.noConnectionAvaliablePanelWindowTweener = Window(noConnection.gameObject, "Content");
		PanelCloseButton(noConnection.noConnectionAvaliablePanelWindowTweener.ElementList[0].gameObject, HUDManagerV2.PanelType.NoConnectionAvaliablePanel);
		Set(hud2, "_noConnectionPanel", noConnection);
		NoVideoAvaliablePanel noVideo = Add<NoVideoAvaliablePanel>(Node("NoVideoPanel", panels));
		noVideo.MenuNameTerm = "Menu/NoVideo";
		noVideo.noVideoAvaliablePanelWindowTweener = Window(noVideo.gameObject, "Content");
		PanelCloseButton(noVideo.noVideoAvaliablePanelWindowTweener.ElementList[0].gameObject, HUDManagerV2.PanelType.NoVideoAvaliablePanel);
		Set(hud2, "_noVideoPanel", noVideo);
		// Both popups are AchievementPopupPanel components built by Popup. Only their names
		// differ.
		popups.TaskPopupPanel = Popup("TaskPopup");
		popups.AchievementPopupPanel = Popup("AchievementPopup");
	}

	/// <summary>A "CloseButton" under parent that closes a HUDManagerV2 panel.</summary>
	static void PanelCloseButton(GameObject parent, HUDManagerV2.PanelType panel)
	{
		GameObject button = Node("CloseButton", parent);
		Add<UIButton>(button);
		UIButtonListener listener = Add<UIButtonListener>(button);
		listener.mode = UIButtonListener.Mode.Close;
		listener.PanelType = panel;
	}

	/// <summary>
	/// The popup's window animates its title, description and mission image. A WindowHandler on the
	/// same node points at that window, and SecondsToClose is 3.
	/// </summary>
	static AchievementPopupPanel Popup(string name)
	{
		GameObject popup = Node(name, panels);
		Add<WindowHandler>(popup).WindowToShow = Window(popup, Label("TitleLabel", popup).gameObject, Label("DescriptionLabel", popup).gameObject,
			Add<UISprite>(Node("MissionImage", popup)).gameObject);
		AchievementPopupPanel panel = Add<AchievementPopupPanel>(popup);
		panel.SecondsToClose = 3f;
		return panel;
	}

	/// <summary>
	/// Builds three tutorial panels and twenty steps. Each step switches at most one panel on and
	/// the rest off.
	/// </summary>
	static void BuildTutorial()
	{
		GameObject tutorialObject = Node("Tutorial", uiRoot);
		tutorial = Add<TutorialController>(tutorialObject);
		Transform[] parts = new Transform[3];
		string[] names = { "2InfoPanel", "3TaskPanel", "4CompletePanel" };
		for (int i = 0; i < names.Length; i++)
		{
			// parts[0], parts[1] and parts[2] are the info, task and complete panels, created with
			// the false flag.
			parts[i] = Node(names[i], tutorialObject, false).transform;
			GameObject background = Node("Background", parts[i].gameObject);
			Label("DescriptionLabel", background);
			// Only the task panel, at index 1, has no Next button. It waits for the money target
			// rather than a tap.
			if (i != 1) Button(Node("NextButton", background), tutorial, "ExecuteNextStep");
		}
		// The tap finger lives under the info panel's background, created with the false flag.
		Add<UISprite>(Node("TapFinger", parts[0].Find("Background").gameObject, false));
		tutorial.UIFingers = Node("UIFingers", tutorialObject, false);
		tutorial.DarkenerColor = new Color(0.5f, 0.5f, 0.5f);
		// The steps: information to read (Next), two money targets to tap up to (steps 6 and 17, as
		// TutorialController.MONEY_COUNT_STEP says), each followed by a completion message, and the end.
		for (int step = 0; step < 20; step++)
		{
			// shown picks the panel index. Steps 5 and 16 give 1, the task panel. Steps 6 and 17
			// give 2, the complete panel. Every other step gives 0, the info panel.
			int shown = step == 5 || step == 16 ? 1 : step == 6 || step == 17 ? 2 : 0;
			// Steps 0 to 18 get terms "Tutorial/Step0" to "Tutorial/Step18". Step 19 gets an empty
			// term, and each step's Label is its number.
			TutorialController.TutorialStep data = new TutorialController.TutorialStep { MessageTerm = step < 19 ? "Tutorial/Step" + step : "", LogEvent = true, Action = "Step", Label = step.ToString() };
			// Every step gets its own new lists, so no two steps share a list.
			data.Activate = new List<UIButton>();
			data.Deactivate = new List<UIButton>();
			data.WidgetToActivate = new List<UIWidget>();
			data.WidgetToDeactivate = new List<UIWidget>();
			data.ObjectToActivate = new List<Transform>();
			data.ObjectToDeactivate = new List<Transform>();
			data.Actions = new List<EventDelegate>();
			// For example, at step 5 parts[1] is activated and parts[0] and parts[2] are
			// deactivated. At step 19 the step < 19 check fails, so all three panels are
			// deactivated.
			for (int i = 0; i < parts.Length; i++) (i == shown && step < 19 ? data.ObjectToActivate : data.ObjectToDeactivate).Add(parts[i]);
			// The finger appears at step 4 and is hidden at step 5, when the task panel takes
			// over. Step 19 calls FinishTutorial.
			if (step == 4) data.Actions.Add(Call(tutorial, "ShowTapFinger"));
			if (step == 5) data.Actions.Add(Call(tutorial, "HideTapFinger"));
			if (step == 19) data.Actions.Add(Call(tutorial, "FinishTutorial"));
			// Steps are appended in step order, 0 to 19.
			tutorial.TutorialSteps.Add(data);
		}
	}
}
