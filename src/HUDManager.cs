/*
 * A single gameplay HUD instance ties the header, panels and scene buttons to the rest of the
 * game. Awake resolves labels, panels and buttons by fixed child names under "GameplayHUD", so a
 * missing or renamed child makes the chained lookup throw. Start points the coin spawner at the
 * header coin sprites, subscribes to RoomElement.MaxLevelReached, checks the daily reward and
 * starts the periodic income refresh. Other systems then call its public methods to refresh money
 * labels, spawn coins and particles, clear or restore the screen around power-ups, and drive
 * notifications, piggy bank and task widgets. OnDestroy unsubscribes and drops its references.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Interfaz del juego.
/// </summary>
public class HUDManager : MonoBehaviour
{
	/// <summary>
	/// DisableMenuButtons and EnableMenuButtons switch these buttons together with HUDSprites,
	/// greying the sprites to half brightness while the buttons are off.
	/// </summary>
	public List<UIButton> HUDButtons;
	public List<UISprite> HUDSprites;
	/// <summary>
	/// Playing forward shows the HUD buttons, playing in reverse hides them, and Play toggles them.
	/// </summary>
	public TweenAlpha HUDButtonsTweener;

	public InterfaceV2.MenuPanelMovingWidgetTweener MovingPanel;
	public InterfaceV2.InvestmentsPanel InvestmentsPanel;
	public InterfaceV2.ImprovementsPanel ImprovementsPanel;
    public InterfaceV2.TasksPanel TasksPanel;
    public InterfaceV2.SlotsTabFull SlotsTabFull;
	public InterfaceV2.ShopPanel ShopPanel;
	public InterfaceV2.StorePanel StorePanel;

    [SerializeField]
	InterfaceV2.PiggyBankPanel PiggyBankPanel;

    public InterfaceV2.OfferButton StarterPackButton;
	public InterfaceV2.OfferButton CasinoOfferButton;

    public InterfaceV2.SceneElement PiggyBankButton;

    public WindowTweener NewsPanelTweener;
    public UIButton ShopButton;
    public UnlockedElementPanel UnlockedElementPanel;
    public WindowTweener MaxLevelReachedPanel;
    public UIButton CloseMenuButton;
    
    /// <summary>
    /// Localization term whose translation follows the "/" in the income label.
    /// </summary>
    public string PerSecTerm;

    /// <summary>
    /// Returns the first instance registered in Awake, or null before any Awake has run.
    /// </summary>
    public static HUDManager SINGLETON
    {
        get { return _instance; }
    }

    /// <summary>
    /// Interval in seconds between refreshes of the income label by the UpdateAdditiveMoney
    /// coroutine.
    /// </summary>
    public float SecondsToUpdateAdditiveMoney;
    
    public CoinSpawnController CoinSpawner
    {
        get { return _coinSpawnController; }
    }

    #region Atributos

    public UIInput AvatarNameInput;

    private static HUDManager _instance = null;
    private CoinSpawnController _coinSpawnController;

    private UILabel _totalMoneyLabel;
    private UILabel _additiveMoneyLabel;
    private UILabel _premiumCoinsLabel;
    
    /// <summary>
    /// World targets that spawned normal and premium coins fly to; they are handed to the coin
    /// spawner in Start.
    /// </summary>
    private Transform HeaderCoin;
    private Transform HeaderPremium;
	private PowerUpTimeInvestmentLabel _powerUpRemainingTimelabel;
	private PowerUpTimeTapMultiplierLabel _tapMultiplierRemainingTimelabel;
    private PowerUpTimeTurboMinerLabel _tapTurboMinerRemainingTimeLabel;

    private GameObject _tapMultiplierGO;
    private Dron _dron;
    private WindowTweener _dailyRewardsPanel;
    private UISprite[] _rewardsPanels;
    /// <summary>
    /// Read through CanTapForMoney and switched by EnableTapForMoney and DisableTapForMoney; this
    /// class never sets it elsewhere.
    /// </summary>
    private bool _canTapForMoney = true;
    /// <summary>
    /// Remembers whether the drone's box was visible when HideSceneButtons ran, so ShowSceneButtons
    /// can bring back only a box that had been showing.
    /// </summary>
    private bool _showingBox = false;

    bool _showingSpinButton;
    bool _showingClaimButton;

    private WindowHandler _sleepModeWindow;

    private TweenerTimer _unboxedPremiumTweener;
    private UILabelLocalizedWithValues _unboxedPremiumLabel;

    public InterfaceV2.TaskScroller _taskScroller;
    private PopupController _popupController;
    private WindowTweener _cardPanelTweener;
    private NotificationIconController _notificationIconController;
    private ReadySkipPanel _readySkipPanel;
    private UnlockedElementPanel _unlockedElementPanel;

	/// <summary>
	/// Filled by AddRoomElementHandler without checking for duplicates, and walked in insertion
	/// order by UpdateRoomButtonsState.
	/// </summary>
	private List<RoomElementHandler> _roomElementsHandler = new List<RoomElementHandler>();

	[SerializeField]
	ParticleSystem _coinParticles;
	[SerializeField]
	ParticleSystem _coinParticlesBack;
	[SerializeField]
	ParticleSystem _billParticles;
	[SerializeField]
	ParticleSystem _billParticlesBack;
	[SerializeField]
	ParticleSystem _casinoTicketsParticles;

    private ControlEnableButton _headerExchangeButton;
    private ControlEnableButton _headerPremiumButton;
    private UIButton _headerStatsButton;
    private UIButton _headerSuperChargeButton;
    private UIButton _headerNewsButton;

    private GameObject _restorePurchasesButton;
    private DailyReward _dailyReward;
    #endregion

    #region Unity Methods

    void Awake()
    {
        // Destroy is deferred to the end of the frame, so a duplicate still runs the lookups below
        // but never becomes SINGLETON.
        if (_instance == null)
            _instance = this;
        else
            Destroy(gameObject);

        if(TasksPanel == null)
            Debug.LogError("Referencia a TasksPanel no encontrada!");

        // Each Find returns null when the named child is absent, and the next chained Find or
        // GetComponent then throws, stopping the rest of Awake.
        Transform gameplayHUDChild = transform.Find("GameplayHUD");

        Transform headerChild = gameplayHUDChild.Find("Header");
        Transform sceneButtonsChild = gameplayHUDChild.Find("SceneButtons");

        _coinSpawnController = gameplayHUDChild.Find("CoinSpawner").GetComponent<CoinSpawnController>();

        _totalMoneyLabel = headerChild.Find("CurrentMoney").Find("CurrentMoneyLabel").GetComponent<UILabel>();
        // The income label is taken from the first child of "AdditiveMoney", whatever that child
        // is named.
        _additiveMoneyLabel = headerChild.Find("AdditiveMoney").GetChild(0).GetComponent<UILabel>();
        _premiumCoinsLabel = headerChild.Find("PremiumCoins").Find("PremiumCoinQuantity").GetComponent<UILabel>();
        _powerUpRemainingTimelabel = headerChild.Find("OverlayText").Find("PowerUpRemainingTimeLabel").GetComponent<PowerUpTimeInvestmentLabel>();

        // Destinos Moneys
        HeaderCoin = headerChild.Find("OverCoinsPanel").Find("CoinSprite");
        HeaderPremium = headerChild.Find("OverCoinsPanel").Find("PremiumSprite");

        _tapMultiplierGO = headerChild.Find("OverlayText").Find("PowerUpTapMultiplierRemainingTime").gameObject;

		_tapMultiplierRemainingTimelabel = _tapMultiplierGO.transform.Find("EffectLabel").GetComponent<PowerUpTimeTapMultiplierLabel>();
        _tapTurboMinerRemainingTimeLabel = headerChild.Find("OverlayText").Find("PowerUpTurboMinerRemainingTimeLabel").gameObject.GetComponent<PowerUpTimeTurboMinerLabel>();

        _dron = sceneButtonsChild.Find("5Dron").GetComponent<Dron>();
        _sleepModeWindow = gameplayHUDChild.Find("Panels").Find("7SleepPanel").GetComponent<WindowHandler>();
        _dailyRewardsPanel = gameplayHUDChild.Find("Panels").Find("24DailyRewardPanel").GetComponent<WindowTweener>();

        _unboxedPremiumTweener = transform.Find("UnboxedPremiumLabel").GetComponent<TweenerTimer>();
        _unboxedPremiumLabel = _unboxedPremiumTweener.GetComponent<UILabelLocalizedWithValues>();

        _popupController = gameObject.GetComponent<PopupController>(); 

        _cardPanelTweener = gameplayHUDChild.Find("Panels").Find("4CardsPanel").GetComponent<WindowTweener>();

        _readySkipPanel = gameplayHUDChild.Find("Panels").Find("18ReadySkip").GetComponent<ReadySkipPanel>();

        _notificationIconController = gameObject.GetComponent<NotificationIconController>(); 

        _headerExchangeButton = headerChild.Find("CurrentMoney").GetComponent<ControlEnableButton>();
        _headerPremiumButton = headerChild.Find("PremiumCoins").GetComponent<ControlEnableButton>();
        _headerStatsButton = headerChild.Find("StatsButton").GetComponent<UIButton>();
        _headerNewsButton = headerChild.Find("News").Find("NewsButton").GetComponent<UIButton>();

        _headerSuperChargeButton = headerChild.Find("SuperChargeButton").GetComponent<UIButton>();

        // This requires LevelManager.SINGLETON to be set before this Awake runs.
        _dailyReward = LevelManager.SINGLETON.gameObject.GetComponent<DailyReward>();
        // The reward sprites must be resolved before Start calls CheckDailyReward, which indexes
        // them.
        GetRewardPanels();

    }

    // Use this for initialization
    void Start()
    {
        // Paired with the unsubscribe in OnDestroy, so the static event keeps no delegate to a
        // destroyed HUD.
        RoomElement.MaxLevelReached += maxLevelReached;
        // Done in Start because the sprites are only resolved in Awake.
        _coinSpawnController.Destination = HeaderCoin;
        _coinSpawnController.PremiumDestination = HeaderPremium;

        CheckDailyReward();

        // The loop never exits, so it runs until this object is disabled or destroyed.
        StartCoroutine(UpdateAdditiveMoney());
    }

    void maxLevelReached(object sender, System.EventArgs e)
    {
        MaxLevelReachedPanel.OpenPanel();
    }
    
    /// <summary>
    /// Métodos que reinician propiedades de las subclases.
    /// </summary>
    public void ResetGame()
    {
        LevelManager.SINGLETON.DisableOfflineIcon();
        _powerUpRemainingTimelabel.ResetGame();
        _tapMultiplierRemainingTimelabel.ResetGame();
        _tapTurboMinerRemainingTimeLabel.ResetGame();
        _coinSpawnController.CancelAllCoins();
    }
    
    #region DailyRewardRegion
    private void GetRewardPanels()
    {
        // One sprite per configured daily reward, looked up as "Reward0", "Reward1" and so on. For
        // example, three entries resolve Reward0 to Reward2, and a missing child throws here.
        _rewardsPanels = new UISprite[GameValues.RewardsInfo.Daily.Count];
        for (int i = 0; i < GameValues.RewardsInfo.Daily.Count; i++)
        {
            _rewardsPanels[i] = transform.Find("GameplayHUD").Find("Panels").Find("24DailyRewardPanel").Find("Reward" + i).GetComponent<UISprite>();
            
        }
    }
    #endregion

    #endregion

    #region Métodos Locales

    public void DrawCoin(Money quantity, bool cancelIncrease, bool countForTask)
    {
        _coinSpawnController.SpawnCoin(quantity, cancelIncrease, countForTask);
    }
    
    public void DrawBigCoin(Money quantity, Color labelColor, bool cancelIncrease, bool countForTask)
    {
        _coinSpawnController.SpawnBigCoin(quantity, labelColor, cancelIncrease, countForTask);
    }
    
    public void DrawBigCoinAtPosition(Money quantity, Color labelColor, Vector3 spawnPosition, bool cancelIncrease, bool countForTask)
    {
        _coinSpawnController.SpawnBigCoinAtPosition(spawnPosition, quantity, labelColor, cancelIncrease, countForTask);
    }

    public void DrawPremiumCoin(int quantity, bool cancelIncrease = false, bool cancelDouble = false)
    {
		_coinSpawnController.SpawnPremiumCoin(quantity, cancelIncrease, cancelDouble);
    }

	public void DrawCasinoCoin(int quantity)
	{
		_coinSpawnController.SpawnCasinoCoin(quantity);
	}

    /// <summary>
    /// The label takes the Money value directly. At most one open panel is refreshed: the
    /// investments panel wins, and the slots coins label is touched only when investments is
    /// closed.
    /// </summary>
    public void UpdateTotalMoney(Money totalMoney)
    {
        _totalMoneyLabel.text = totalMoney;
		if(InvestmentsPanel.IsOpen()) {
			InvestmentsPanel.UpdatePricesLabels();
		}
        else if(SlotsTabFull.SlotsTweener.IsOpen) {
            SlotsTabFull.UpdateCoinsLabel();
        }
    }

    public void UpdateAdditiveMoney(Money additiveMoney)
    {
        // Produces the amount, a "/" and the translated PerSecTerm; the term is looked up again on
        // every call, so a language change shows on the next refresh.
        _additiveMoneyLabel.text = additiveMoney + "/" + I2.Loc.LocalizationManager.GetTermTranslation(PerSecTerm);
	}

    /// <summary>
    /// Same priority as UpdateTotalMoney, with improvements checked second. The paywall is
    /// refreshed only alongside the investments panel and only while its status is START.
    /// </summary>
    public void UpdatePremiumCoins(int quantity)
    {
        _premiumCoinsLabel.text = "" + quantity;
        if(InvestmentsPanel.IsOpen()) {
            InvestmentsPanel.UpdatePricesLabels();

            if(InterfaceV2.PaywallManager.SINGLETON.CurrentStatus == InterfaceV2.PaywallItem.PaywallState.START)
                InterfaceV2.PaywallManager.SINGLETON.UpdateValues();
        }
        else if (ImprovementsPanel.IsOpen()) {
            ImprovementsPanel.UpdatePricesLabels();
        }
        else if(SlotsTabFull.SlotsTweener.IsOpen) {
            SlotsTabFull.UpdatePremiumCoinsLabel();
        }
    }

	public PickMiner GetPick()
	{
		return LevelManager.SINGLETON.PickMiner;
	}

	public void DrawPowerUpRemainingTime(Constants.GameplayInfo.PowerUpTypes powerType, float duration, float multiplier)
    {
		// The label object is activated before the effect starts.
		_powerUpRemainingTimelabel.gameObject.SetActive(true);
		_powerUpRemainingTimelabel.ActivateEffect(powerType, duration, multiplier);
    }

	/// <summary>
	/// Clears the screen for the tap bonus by hiding scene buttons, closing the menu and message
	/// panel, and disabling and hiding the HUD buttons. FinishTapMultiplier undoes the button
	/// changes.
	/// </summary>
	public void StartTapMultiplier(float duration, float multiplier)
	{
		_tapMultiplierGO.SetActive(true);
		_tapMultiplierRemainingTimelabel.ActivateEffect(Constants.GameplayInfo.PowerUpTypes.TapMultiplier, duration, multiplier);
		HideSceneButtons();
		CloseMenuPanel();

        InterfaceV2.HUDManagerV2.SINGLETON.ClosePanel(InterfaceV2.HUDManagerV2.PanelType.MessagePanel);

        DisableMenuButtons();
		HideHUDButtons();
    }

    public void StartTurboMiner(float duration, float multiplier)
    {
        // Unlike StartTapMultiplier, this leaves scene and menu buttons as they are and only
        // closes the message panel.
        _tapTurboMinerRemainingTimeLabel.ActivateEffect(Constants.GameplayInfo.PowerUpTypes.AutoTap, duration, multiplier);
        InterfaceV2.HUDManagerV2.SINGLETON.ClosePanel(InterfaceV2.HUDManagerV2.PanelType.MessagePanel);
	}

	public void StartSpecialDelivery()
	{
		CloseMenuPanel();
        InterfaceV2.HUDManagerV2.SINGLETON.ClosePanel(InterfaceV2.HUDManagerV2.PanelType.MessagePanel);
	}

	/// <summary>
	/// The menu and message panel closed by StartTapMultiplier are not reopened here.
	/// </summary>
	public void FinishTapMultiplier()
	{
		_tapMultiplierGO.SetActive(false);
		ShowSceneButtons();
        EnableMenuButtons();
        ShowHUDButtons();

    }

    public void CloseMenuPanel()
    {
        // Closing goes through a simulated click, so every handler wired to CloseMenuButton runs
        // as if the player tapped it.
        CloseMenuButton.SimulateClick();
    }

    public void DisableMenuButtons()
    {
        foreach (UIButton button in HUDButtons)
            button.isEnabled = false;
            
        foreach(UISprite sprite in HUDSprites)
            sprite.color = new Color(0.5f, 0.5f, 0.5f);
    }

    public void EnableMenuButtons()
    {
        foreach (UIButton button in HUDButtons)
            button.isEnabled = true;

        foreach (UISprite sprite in HUDSprites)
            sprite.color = new Color(1, 1, 1);
    }

    public void HideSceneButtons()
    {
        // The drone leaves first. The box's visibility is then stored in _showingBox before it is
        // hidden, because ShowSceneButtons relies on that saved state.
        if (_dron.Showing)
            _dron.LeaveScene();

        _showingBox = _dron._Box.Showing;
        if (_showingBox)
            _dron._Box.HideItem();

        // The check uses Unity's object truthiness, so a null or destroyed button is skipped. It
        // is the button's parent that gets deactivated.
        if(TapdaqController.MoreAppsButton)
            TapdaqController.MoreAppsButton.transform.parent.gameObject.SetActive(false);

        StarterPackButton.gameObject.SetActive(false);
        CasinoOfferButton.gameObject.SetActive(false);
        InterfaceV2.HUDManagerV2.SINGLETON.HideSceneButtons();

        PiggyBankButton.Hide();
        // This switches the component's enabled flag, whereas InitialButtonsActive uses isEnabled.
        // The two are separate switches, and either can keep the button inert.
        _headerSuperChargeButton.enabled = false;
        _headerSuperChargeButton.transform.Find("Icon").GetComponent<UIButton>().enabled = false;
    }

    public void UnlockSceneButtons()
    {
        InterfaceV2.HUDManagerV2.SINGLETON.UnlockButton(InterfaceV2.HUDManagerV2.PanelType.MessagePanel);
    }
    
    public void ShowSceneButtons()
    {
        // The box is reshown only if it was visible at the last HideSceneButtons.
        if (_showingBox)
            _dron._Box.ShowItem();

        if(TapdaqController.MoreAppsButton)
            TapdaqController.MoreAppsButton.transform.parent.gameObject.SetActive(true);

		InterfaceV2.HUDManagerV2.SINGLETON.ShowSceneButtons();
        // Offers are retried rather than simply activated, so each button decides whether it
        // reappears.
        StarterPackButton.TryStartOrTryResumeOffer();
        CasinoOfferButton.TryStartOrTryResumeOffer();

        PiggyBankButton.Show();
        _headerSuperChargeButton.enabled = true;
        _headerSuperChargeButton.transform.Find("Icon").GetComponent<UIButton>().enabled = true;
    }

    public void ShowSleepModeWindow()
    {
        _sleepModeWindow.PlayForward(false);
    }

    public void HideSleepModeWindow()
    {
        _sleepModeWindow.PlayReverse();
    }

    public void ShowDailyRewardPanel()
    {
        _dailyRewardsPanel.OpenPanel();
    }

    public void ActivateFreeSpinCasino()
    {
        SlotsTabFull.ActivateFreeSpin();
        _notificationIconController.ActivateNotification(NotificationIconController.NotificationIndex.Casino);
    }

    public void GiveDailyReward()
    {
        _dailyReward.GiveReward();
        // After the reward is granted, the drone delivery state is re-evaluated.
        UpdateDronLauncher();
    }

    public void CheckDailyReward()
    {
        // The last claim time is passed to DailyReward as ticks.
        long ticksLastTimeDailyReward = ProfileServer.SINGLETON.GameProgressInfo.DailyRewardSettings.LastTimeDailyReward.Ticks;

        // The panel opens only when DailyReward accepts the time and a saved game exists. The
        // current reward gets full alpha and the rest 0.2. For example, reward index 2 of 5 gives
        // alphas 0.2, 0.2, 1, 0.2, 0.2.
        if (_dailyReward.ValidTimeDailyReward(ticksLastTimeDailyReward) && ProfileServer.SINGLETON.GameProgressInfo.GameSaved)
        {
            ShowDailyRewardPanel();

            int rewardInDaily = _dailyReward.GetNumReward();

            for (int i = 0; i < _rewardsPanels.Length; i++)
            {
                if (i == rewardInDaily)
                {
                    _rewardsPanels[i].alpha = 1;
                }
                else
                {
                    _rewardsPanels[i].alpha = 0.2f;
                }
            }
        }
        else if (_dailyReward.ExeededTimeDailyReward(ticksLastTimeDailyReward))
        {
            _dailyReward.Reset();
        }
        // The profile is saved on every call, whichever branch ran.
        ProfileServer.SINGLETON.SaveProfile(false);
    }

    public void DeactivateFreeSpinCasino()
    {
        _notificationIconController.DeactivateNotification(NotificationIconController.NotificationIndex.Casino);
    }

    public void ActivateAchievementNotification()
    {
        _notificationIconController.ActivateNotification(NotificationIconController.NotificationIndex.Achievements);
    }

    public void DeactivateAchievementNotification()
    {
        _notificationIconController.DeactivateNotification(NotificationIconController.NotificationIndex.Achievements);
    }

    public void ActivateTaskNotification()
    {
        _notificationIconController.ActivateNotification(NotificationIconController.NotificationIndex.Tasks);
    }

    public void DeactivateTaskNotification()
    {
        _notificationIconController.DeactivateNotification(NotificationIconController.NotificationIndex.Tasks);
    }

    public void ToggleHUDButtons()
    {
        HUDButtonsTweener.Play();
    }

    public void ShowHUDButtons()
    {
        HUDButtonsTweener.PlayForward();
    }

    public void HideHUDButtons()
    {
        HUDButtonsTweener.PlayReverse();
    }

    public void OpenPiggyBankPanel()
    {
        PiggyBankPanel.OpenMainPanel();
    }

    public void ClosePiggyBankPanel()
    {
        PiggyBankPanel.ClosePanel();
    }

    public bool IsOpenPiggyBankPanel()
    {
        return PiggyBankPanel.IsOpen();
    }

    public void OpenPiggyBankReminderPanel()
    {
        PiggyBankPanel.OpenReminderPanel();
    }

    public void ClosePiggyBankReminderPanel()
    {
        PiggyBankPanel.ClosePanel();
    }


    public void UnlockPiggyBankPanel()
    {
        // A saved game and any one of the three progress tests unlock the jar.
        if ((ProfileServer.SINGLETON.GameProgressInfo.GameSaved) && 
            (LevelManager.SINGLETON.PickMiner.CurrentLevel >= 3 || 
            InvestmentsManager.SINGLETON.GetInvestmentItem(0).CurrentQuantity >= 2 || InvestmentsManager.SINGLETON.CheckInvestmentsItemAboveLevel(1, 1)))

        {
            // Nothing checks whether these are already unlocked, so repeated calls unlock and show
            // again.
            PiggyBankPanel.Unlock();
            PiggyBankButton.Unlock();
            PiggyBankButton.Show();
        }
    }

    public bool IsPiggyBankUnlocked()
    {
        return PiggyBankPanel.IsUnlocked();
    }

    public void AddBucksPiggyBank(int bucks)
    {
        PiggyBankPanel.AddBucks(bucks);
    }

    public int GetCurrentBucksPiggyBank()
    {
        return PiggyBankPanel.GetCurrentBucks();
    }

    public void DrawUnboxedPremiumLabel(int currentUnboxedPremium)
    {
        // Shows the count over a fixed 25. For example, 7 displays "7/25" before the fade starts.
        _unboxedPremiumLabel.CopyToLabel(currentUnboxedPremium + "/" + 25);
        _unboxedPremiumTweener.StartFade();
    }
    
    public void UpdateTaskInGameLabel()
    {
        // The in-game task tag is left untouched during the tutorial.
        if(!LevelManager.SINGLETON.IsTutorial)
            _taskScroller.UpdateTag();
	}

    public void TaskInGameLabelCustomText(string customText)
	{
        _taskScroller.SetCustomTask(customText);
    }
    
    public void UpdateTasksWindow()
    {
        TasksPanel.UpdateAllValues();
    }
    
	public void ShowTaskPopup(string description)
	{
		_popupController.AddTask(description);
    }
    

    IEnumerator UpdateAdditiveMoney()
    {
        while (true)
        {
            // The wait comes before the update, so the income label is first refreshed one
            // interval after Start.
            yield return new WaitForSeconds(SecondsToUpdateAdditiveMoney);
            UpdateAdditiveMoney(LevelManager.SINGLETON.AdditiveMoney);
        }
    }

    public void OpenShopPanel()
    {
        // The click is skipped only when the shop is already open and the moving menu panel is not
        // closed; otherwise the simulated click opens it. The achievements panel is closed in
        // every case.
        if (!ShopPanel.IsOpen() || MovingPanel.IsClosed())
            ShopButton.SimulateClick();

		InterfaceV2.HUDManagerV2.SINGLETON.ClosePanel(InterfaceV2.HUDManagerV2.PanelType.AchievementsPanel);
    }

	public void ShowCardSelectionPanel()
	{
		_cardPanelTweener.OpenPanel();
	}
	public void ShowAchievementPopup(string title, string description, string spriteName)
	{
		_popupController.AddAchievement(title, description, spriteName);
    }

    public void UpdateRoomButtonsState(bool showNewItemWindow)
    {
        for (int i = 0; i < _roomElementsHandler.Count; i++)
        {
            // The flag is passed to each registered handler in the order they were added.
            _roomElementsHandler[i].CheckEnabledButton(showNewItemWindow);
        }
    }

	public void AddRoomElementHandler(RoomElementHandler element) {
		_roomElementsHandler.Add(element);
	}

    public void ShowRoomUnlockedElementPanel(RoomElementHandler roomElementHandler)
    {
        UnlockedElementPanel.OpenPanel(roomElementHandler);
    }

    public void SetAvatarCreationName(string name)
    {
        AvatarNameInput.value = name;
    }
    
    public void OpenReadySkipPanel(float duration, float powerValue)
    {
        _readySkipPanel.OpenPanel(duration, powerValue);
    }

    public bool IsOpenSkipPanel()
    {
        return _readySkipPanel.IsOpen();
    }
    
    public void SetActiveTaskLabel(bool state)
    {
        _taskScroller.SetOn(state);
    }

    public void SetActiveTaskLabelTrue()
    {
        _taskScroller.SetOn(true);
    }

    public void ActivateTutorial()
    {
        // The tutorial hides the task label. DeactivateTutorial shows it again, refreshes its text
        // and re-enables header buttons and player input.
        _taskScroller.SetOn(false);
    }

    public void DeactivateTutorial()
    {
        _taskScroller.SetOn(true);
        UpdateTaskInGameLabel();
        InitialButtonsActive(true);
    }

	public void PlayCoinParticles()
	{
		// Resets the fixed systems to their local origin. The AtPosition variants move the
		// separate "Back" systems to a world position instead.
		_coinParticles.transform.localPosition = Vector3.zero;
		_coinParticles.Play();
	}

	public void PlayCoinParticlesAtPosition(Vector3 position)
	{
		_coinParticlesBack.transform.position = position;
		_coinParticlesBack.Play();
	}

	public void PlayBillParticles()
	{
		_billParticles.transform.localPosition = Vector3.zero;
		_billParticles.Play();
	}

	public void PlayBillParticlesAtPosition(Vector3 position)
	{
		_billParticlesBack.transform.position = position;
		_billParticlesBack.Play();
	}

	public void PlayCasinoTicketsParticles()
	{
		_casinoTicketsParticles.transform.localPosition = Vector3.zero;
		_casinoTicketsParticles.Play();
	}

    public void EnableHeaderButtons()
    {
        _headerExchangeButton.EnableButton();
        _headerPremiumButton.EnableButton();
    }

    /// <summary>
    /// One switch for the header news, stats and super-charge buttons, including its "Icon" child,
    /// and for the LevelManager input controller. The two header currency buttons go through their
    /// own Enable and Disable calls.
    /// </summary>
    public void InitialButtonsActive(bool state)
    {
        _headerNewsButton.isEnabled = state;
        _headerStatsButton.isEnabled = state;

        _headerSuperChargeButton.transform.Find("Icon").GetComponent<UIButton>().isEnabled = state;
        _headerSuperChargeButton.isEnabled = state;

        LevelManager.SINGLETON.InputController.enabled = state;

        if (state)
        {
            _headerPremiumButton.EnableButton();
            _headerExchangeButton.EnableButton();
        }
        else
        {
            _headerPremiumButton.DisableButton();
            _headerExchangeButton.DisableButton();
        }
    }

    public void UpdateOpenPanels()
	{
        // Only the shop panel is refreshed here, and only when it is open.
        if (ShopPanel.IsOpen())
            ShopPanel.UpdateValues();

	}

    public void UpdatePanelsOnChangeLanguage()
    {
        InvestmentsPanel.UpdateOnChangeLanguage();
        InterfaceV2.PaywallManager.SINGLETON.UpdateOnChangeLanguage();
        ImprovementsPanel.UpdateOnChangeLanguage();
        TasksPanel.UpdateOnChangeLanguage();
        InterfaceV2.HUDManagerV2.SINGLETON.UpdatePanelsOnChangeLanguage();
        PiggyBankPanel.UpdateOnChangeLanguage();
        MovingPanel.UpdateMenuHeaderLabel();

    }

    /// <summary>
    /// The super-charge refresh is the shop panel refresh.
    /// </summary>
    public void UpdateSuperChargePanel()
    {
        UpdateShopPanel();
    }

    public void UpdateShopPanel()
    {
        ShopPanel.UpdateValues();
    }

    public void UpdateStorePanel()
    {
        StorePanel.UpdateValues();
    }

    public void UpdatePiggyBankPanel()
    {
        PiggyBankPanel.UpdateValues();
    }

    public void UpdateDronLauncher()
    {
        // Once the delivered count reaches the target, it resets to 0 and the special delivery
        // ends. For example, 5 delivered of 5 gives 0 and false.
        if (LevelManager.SINGLETON.BoxesDelivered >= LevelManager.SINGLETON.BoxesToDeliver)
        {
            LevelManager.SINGLETON.BoxesDelivered = 0;
            LevelManager.SINGLETON.SpecialDelivery = false;
        }
        else if (LevelManager.SINGLETON.DronDisabled && LevelManager.SINGLETON.BoxesDelivered <= LevelManager.SINGLETON.BoxesToDeliver)
        {
            LevelManager.SINGLETON.SpecialDelivery = true;
            LevelManager.SINGLETON.DronDisabled = false;

        }
    }

    public void ShowNewsPanel()
    {
        NewsPanelTweener.OpenPanel();
    }

    
    #endregion

    #region Player Control
    public bool CanTapForMoney()
    {
        return _canTapForMoney;
    }

    public void EnableTapForMoney()
    {
        _canTapForMoney = true; 
    }

    public void DisableTapForMoney()
    {
        _canTapForMoney = false;
    }
    #endregion

    void OnDestroy()
    {
        // Removes this instance from the static event, which would otherwise keep calling
        // maxLevelReached on a destroyed object.
        RoomElement.MaxLevelReached -= maxLevelReached;
        // The list is emptied before its reference is dropped below, so no handler is reachable
        // through this instance afterwards.
        _roomElementsHandler.Clear();
        _coinSpawnController = null;
        _totalMoneyLabel = null;
        _additiveMoneyLabel = null;
        _premiumCoinsLabel = null;
        _powerUpRemainingTimelabel = null;
        _tapMultiplierRemainingTimelabel = null;
        _tapMultiplierGO = null;
        _dron = null;
        _unboxedPremiumTweener = null;
        _unboxedPremiumLabel = null;
        _popupController = null;
        _cardPanelTweener = null;
        _roomElementsHandler = null;
        _readySkipPanel = null;
        _unlockedElementPanel = null;
        _headerExchangeButton = null;
        _headerPremiumButton = null;
        _headerStatsButton = null;
        _headerNewsButton = null;
        _headerSuperChargeButton = null;
        _sleepModeWindow = null;
        HeaderCoin = null;
        _restorePurchasesButton = null;
        HeaderPremium = null;
        _notificationIconController= null;
        AvatarNameInput = null;

    }
}
