/*
 * Runs one gameplay scene as a singleton MonoBehaviour: it holds the player's money and premium
 * coins, the bonus multipliers and the offline-income state, and it coordinates the scene's
 * controllers with the HUD, investments, power-ups, tasks and stats managers. Start loads the
 * profile into fields, refreshes the HUD and launches CheckTutorial, which either starts the
 * tutorial or unlocks the scene and starts the timers. SaveGame copies the fields back into the
 * profile, lets each subsystem save, then writes the profile; it does nothing until the game has
 * been marked saved. Focus changes save on exit and gather offline income on return. The nested
 * GameFlow pauses the game while any pause task is registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Static pause registry shared by every scene object; game code asks IsGamePaused instead of
    /// tracking each blocking mode itself.
    /// </summary>
    public static class GameFlow
    {
        /// <summary>
        /// Reasons the game can be paused; several can be active at once.
        /// </summary>
        public enum PauseTasks
        {
            CasinoSpining,
            SleepModeActive,
            TapMultiplierActive,
            AvatarCreationActive,
            TutorialActive
        }

        /// <summary>
        /// Adds to a list, not a set, so the same task can be registered twice; each Add needs a
        /// matching Remove before the game unpauses.
        /// </summary>
        public static void AddPauseTask(PauseTasks item) { _pauseTasks.Add(item); }
        /// <summary>
        /// List.Remove drops only the first matching entry and does nothing if the task is absent.
        /// </summary>
        public static void RemovePauseTask(PauseTasks item) { _pauseTasks.Remove(item); }

        /// <summary>
        /// Paused while at least one task remains registered; an empty list means running.
        /// </summary>
        public static bool IsGamePaused() { return !(_pauseTasks.Count == 0); }

        /// <summary>
        /// Static, so registered tasks outlive any LevelManager instance.
        /// </summary>
        private static List<PauseTasks> _pauseTasks = new List<PauseTasks>();
    }

    /// <summary>
    /// Result of comparing the version stored in PlayerPrefs with the one in code; see CheckUpdate.
    /// </summary>
    public enum BootStatus
    {
        NEWGAME,
        UPDATE,
        NORMAL
    }

    /// <summary>
    /// Set by the first Awake; later instances destroy their GameObject.
    /// </summary>
    private static LevelManager _instance = null;
    private BootStatus bootStatus;
    /// <summary>
    /// Makes CheckUpdate evaluate once per instance, because the first call overwrites the stored
    /// version it compares against.
    /// </summary>
    private bool bootStatusChecked;

    //
    // Variables
    //
    #region Private Variables

    //Player
    private Money _currentMoney = (Money)0f;
    private int _currentPremiumCoin = 0;

    //Miner logic
    private Constants.GameplayInfo.InputState _characterState;

    //local references
    private AvatarController _avatarController;
    private RoomController _roomController;
    private InputController _inputController;
    private PickMiner _pickMiner;

    //status
    private bool _tapMultiplierActivated = false;
    private bool _shouldRecolectOfflineIncome = false;
    private bool _sleepModeActivated = false;

    //Using for Trophies
    private int _unboxedPremiumCoins = 0;

    #endregion Private Variables

    //
    //Public Properties
    //

    public static LevelManager SINGLETON
    {
        get { return _instance; }
    }

    public Constants.GameplayInfo.InputState CharacterState
    {
        get { return _characterState; }
    }

    public PickMiner PickMiner
    {
        get { return _pickMiner; }
    }

    public Money CurrentMoney
    {
        get { return _currentMoney; }
    }

    /// <summary>
    /// Estimated income per second: automatic investment income plus current tapping income, both
    /// scaled by the money double multiplier.
    /// </summary>
    public Money AdditiveMoney
    {
        get
        {
            // The coin bonus is kept as a percentage; 20 becomes 0.2.
            float coinBonus = _coinBonus * 0.01f;
            Money automatic = InvestmentsManager.SINGLETON.AutomaticTotalAmount * SINGLETON.MoneyDoubleMultiplier;
            // Taps per second times per-tap value times the tap-multiplier and money-double
            // factors; e.g. 4 taps × 10 × 2 × 1 = 80.
            Money activeTapsPerSecond = _inputController.TouchesPerSecond * _pickMiner.CurrentIncreaseValue * _tapMultiplier * MoneyDoubleMultiplier;

            // Only the tapping part gets the coin bonus: with automatic 50, taps 80 and bonus 0.2
            // the result is 50 + 96 = 146.
            return automatic + activeTapsPerSecond * (1 + coinBonus);
        }
    }

    public int CurrentPremiumCoins
    {
        get { return _currentPremiumCoin; }
    }

    public bool TapMultiplierActivated
    {
        get { return _tapMultiplierActivated; }
    }

    public bool SleepModeActivated
    {
        get
        {
            return _sleepModeActivated;
        }
    }

    /// <summary>
    /// Pending offline earnings waiting for the player to collect them through the offline earnings
    /// panel.
    /// </summary>
    public Money OfflineIncomeMoney
    {
        get { return _offlineIncomeMoney; }
        set { _offlineIncomeMoney = value; }
    }

    public AvatarController Avatar
    {
        get
        {
            return _avatarController;
        }
    }

    public BubbleController BubbleController
    {
        get
        {
            return _bubbleController;
        }
    }

    public RoomController RoomController
    {
        get
        {
            return _roomController;
        }
    }

    public InputController InputController
    {
        get
        {
            return _inputController;
        }
    }

    public int UnboxedPremiumCoins
    {
        get { return _unboxedPremiumCoins; }
    }

    public DronLauncher DronLauncher
    {
        get
        {
            return _dronLauncher;
        }
    }

    public bool AvatarCreationActivated
    {
        get { return _avatarCreationActivated; }
    }

    public SleepModeDetector SleepModeDetector
    {
        get { return _sleepModeDetector; }
    }

    public bool IsTutorial
    {
        get { return _isTutorial; }
    }

    public TutorialController TutorialController
    {
        get { return _tutorialController; }
    }

    public bool GameInitialized
    {
        get { return _gameInitialized; }
    }

    public CardSelectionLauncher CardLauncher
    {
        get { return _cardSelectionLauncher; }
    }

    public CloseMainMenuChecker CloseMenuChecker
    {
        get { return _closeMainMenuChecker; }
    }

    public NGUISocialButtons SocialButtons
    {
        get { return _socialButtons; }
    }

    /// <summary>
    /// Registers the singleton and caches references; scene objects are looked up by the names
    /// "Avatar", "Room" and "UI Root/Tutorial", and the bubble controller is a sibling child of
    /// this object's parent.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            // Destroy takes effect at the end of the frame, so the rest of Awake still runs on the
            // duplicate.
            Destroy(gameObject);
        }

        // The character starts idle until input changes its state.
        _characterState = Constants.GameplayInfo.InputState.Stopped;
        _avatarController = GameObject.Find("Avatar").GetComponent<AvatarController>();
        _roomController = GameObject.Find("Room").GetComponent<RoomController>();

        _casinoChecker = GetComponent<CasinoFirstSpinOfDayChecker>();
        _inputController = GetComponent<InputController>();
        _bubbleController = transform.parent.Find("BubbleController").GetComponent<BubbleController>();
        _cardSelectionLauncher = GetComponent<CardSelectionLauncher>();
        // The pick is a plain object created here, not a component; its level comes later from
        // LoadSettings.
        _pickMiner = new PickMiner();
        _dronLauncher = GetComponent<DronLauncher>();
        _sleepModeDetector = GetComponent<SleepModeDetector>();
        _tutorialController = GameObject.Find("UI Root").transform.Find("Tutorial").GetComponent<TutorialController>();
        _coinBonusController = GetComponent<CoinBonusController>();
        // DateTime.MinValue marks that focus has not been lost yet, so the first focus gain cannot
        // count as an offline period.
        _lostFocusDate = DateTime.MinValue;
        _closeMainMenuChecker = GetComponent<CloseMainMenuChecker>();
        _socialButtons = GetComponent<NGUISocialButtons>();
    }

    /// <summary>
    /// Order matters: LoadGame must fill the fields before the store panel, coin bonus and HUD
    /// money and coin labels are refreshed.
    /// </summary>
    void Start()
    {
        GoogleAnalyticsServer.SINGLETON.SendView("GAMEPLAY");

        LoadGame();

        HUDManager.SINGLETON.UpdateStorePanel();

        CalculateCoinBonus();

        SoundServer.SINGLETON.PlayBGMusic((int)SoundServer.BGMusic.BGM1, false);
        HUDManager.SINGLETON.UpdateTotalMoney(_currentMoney);
        HUDManager.SINGLETON.UpdatePremiumCoins(_currentPremiumCoin);

        // Tutorial setup runs as a coroutine because it waits briefly before reading the saved
        // flag.
        StartCoroutine(CheckTutorial());

        LocalNotificationsServer.SINGLETON.CancelAllScheduledLocalNotifications();

        // Runs after LoadGame so the profile's reset count is available.
        CheckResetBonus();


    }

    /// <summary>
    /// Seeds the stored reset bonus from the reset count, only while the stored value is zero; e.g.
    /// 4 resets with an old bonus of 5 gives 4 × 0.05 = 0.2.
    /// </summary>
    public void CheckResetBonus()
    {
        float resetGameBonus = 0.0f;
        if (PlayerPrefs.GetFloat("ResetBonus", 0.0f) == 0.0f)
        {
            resetGameBonus = ProfileServer.SINGLETON.GameProgressInfo.ResetGameCount * (GameValues.OtherValues.OldResetGameBonus / 100.0f);
            PlayerPrefs.SetFloat("ResetBonus", resetGameBonus);
            PlayerPrefs.Save();
        }

    }

    /// <summary>
    /// Handles a screen tap: plays the tap sound, restarts the idle bubble and sleep countdowns,
    /// and spawns a coin for the tap's value.
    /// </summary>
    public void OnTouchScreen(Vector3 position)
    {
        FXPlayer.SINGLETON.PlaySound((int)Constants.SoundInfo.AudioIndices.Tap, false);
        _bubbleController.ResetIdleTimer();
        _sleepModeDetector.ResetCountdown();

        // Per-tap value times the tap multiplier, times 3.33 while TurboMiner is on; e.g. 10 × 2 ×
        // 3.33 = 66.6.
        Money tapMoney = _pickMiner.CurrentIncreaseValue * _tapMultiplier * (TurboMiner ? 3.33f : 1f);
        HUDManager.SINGLETON.DrawCoin(tapMoney, false, true);
    }

    /// <summary>
    /// Unity calls this on focus loss and gain; loss saves and stamps the time, gain decides
    /// whether offline income is shown.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            // Saves before anything else so progress persists if the app is then closed.
            SaveGame(false);

            _lostFocusDate = DateTime.Now;

            //If we have something to recolect we need to AutomaticMoneyCollect to continue adding it.

            if (!SINGLETON.ShouldRecolectOfflineIncome)
            {
                InvestmentsManager.SINGLETON.ActivateOfflineIncomes();
            }
        }
        else
        {
            // Gathered on every focus gain; the checks below decide whether it is shown.
            _offlineIncomeMoney = InvestmentsManager.SINGLETON.GatherOfflineIncomes();
            // Offered only when focus was lost before, the absence exceeded the minimum offline
            // time, at least 1 unit was earned and avatar creation is closed.
            if (_lostFocusDate > DateTime.MinValue && (DateTime.Now - _lostFocusDate) > Constants.GameplayInfo.OFFLINE_EARNINGS_LOST_FOCUS_MIN_TIME
                && _offlineIncomeMoney >= (Money)1f && !SINGLETON.IsAvatarCreationActivated())
            {
                _recolectedOfflineIncomeMoney = false;
                // Stored as level and numeric value so the amount survives a save and can be
                // rebuilt by the Money constructor.
                _offlineIncomeLevel = _offlineIncomeMoney.CurrentLevel;
                _offlineIncomeQuantity = _offlineIncomeMoney.NumericValue;
                EnableOfflineIcon();
            }

            // An uncollected amount is rebuilt from the stored level and quantity, replacing what
            // was just gathered, but only once no tap multiplier time is left and avatar creation
            // is closed.
            if (_shouldRecolectOfflineIncome && PowerUpManager.SINGLETON.TapMultiplierDurationLeft == 0 && !SINGLETON.IsAvatarCreationActivated())
            {
                _offlineIncomeMoney = new Money(_offlineIncomeQuantity, _offlineIncomeLevel);
                EnableOfflineIcon();
            }

            // The casino and daily reward checks run only outside a tap multiplier, after the
            // tutorial is finished and while no interstitial ad is on screen.
            if (PowerUpManager.SINGLETON.TapMultiplierDurationLeft == 0 && ProfileServer.SINGLETON.GameProgressInfo.GameSaved
                && !TapdaqController.ShowingInterstitial)
            {
                _casinoChecker.LoadSettings();
                HUDManager.SINGLETON.CheckDailyReward();
            }
        }
    }

    /// <summary>
    /// Persists the gameplay state; saveBackup is handed to ProfileServer.SaveProfile.
    /// </summary>
    public void SaveGame(bool saveBackup)
    {
        // GameSaved stays false until the tutorial finishes, so nothing is written during the
        // tutorial.
        if (!ProfileServer.SINGLETON.GameProgressInfo.GameSaved)
        {
            return;
        }

        // The shared persistent data object also receives the currencies.
        PersistentGameplayData.SINGLETON.CurrentMoney = _currentMoney;

        PersistentGameplayData.SINGLETON.CurrentPremiumCoins = _currentPremiumCoin;

        // Money is saved as a level and numeric value pair, matching how LoadGame rebuilds it.
        ProfileServer.SINGLETON.GameProgressInfo.PlayerMoneyLevel = _currentMoney.CurrentLevel;
        ProfileServer.SINGLETON.GameProgressInfo.PlayerMoneyQuantity = _currentMoney.NumericValue;
        ProfileServer.SINGLETON.GameProgressInfo.PremiumCoinsQuantity = _currentPremiumCoin;
        ProfileServer.SINGLETON.GameProgressInfo.ShouldRecollectOfflineIncome = _shouldRecolectOfflineIncome;
        ProfileServer.SINGLETON.GameProgressInfo.RecolectedOfflineIncome = _recolectedOfflineIncomeMoney;
        ProfileServer.SINGLETON.GameProgressInfo.OfflineIncomeLevel = _offlineIncomeLevel;
        ProfileServer.SINGLETON.GameProgressInfo.OfflineIncomeQuantity = _offlineIncomeQuantity;
        ProfileServer.SINGLETON.GameProgressInfo.UnboxedPremiumUserSettings.LastUnboxedDate = _lastDateUnboxedPremiumCoin;
        ProfileServer.SINGLETON.GameProgressInfo.UnboxedPremiumUserSettings.UnboxedCoins = _unboxedPremiumCoins;
        ProfileServer.SINGLETON.GameProgressInfo.CoinBonus = _coinBonus;
        ProfileServer.SINGLETON.GameProgressInfo.MoneyDoubleMultiplier = _moneyDoubleMultiplier;
        ProfileServer.SINGLETON.GameProgressInfo.PremiumDoubleMultiplier = _premiumMultiplier;
        ProfileServer.SINGLETON.GameProgressInfo.HoldBonus = _holdBonus;
        ProfileServer.SINGLETON.GameProgressInfo.TurboMiner = _turboMiner;
        ProfileServer.SINGLETON.GameProgressInfo.SpecialDelivery = _specialDelivery;
        ProfileServer.SINGLETON.GameProgressInfo.BoxesDelivered = _boxesDelivered;
        ProfileServer.SINGLETON.GameProgressInfo.BoxesToDeliver = _boxesToDeliver;
        ProfileServer.SINGLETON.GameProgressInfo.HoldBonusMultiplier = _holdBonusMultiplier;
        ProfileServer.SINGLETON.GameProgressInfo.TurboMineMultiplier = _turboMinerMultiplier;


        // Subsystems write their own settings into the profile before it is saved.
        _pickMiner.SaveSettings();
        _roomController.SaveSettings();
        _casinoChecker.SaveSettings();
        InvestmentsManager.SINGLETON.SaveSettings();
        PowerUpManager.SINGLETON.SaveSettings();
        TaskManager.SINGLETON.SaveSettings();
        StatsManager.SINGLETON.SaveSettings();
        InGameAchievementManager.SINGLETON.SaveSettings();

        // Comes last so every value set above goes into the same saved profile.
        ProfileServer.SINGLETON.SaveProfile(saveBackup);
    }

    /// <summary>
    /// Restores fields from the profile in the same shape SaveGame writes them, then lets each
    /// subsystem load.
    /// </summary>
    void LoadGame()
    {
        //Load the currencies.
        _currentMoney = new Money(ProfileServer.SINGLETON.GameProgressInfo.PlayerMoneyQuantity, ProfileServer.SINGLETON.GameProgressInfo.PlayerMoneyLevel);
        _currentPremiumCoin = ProfileServer.SINGLETON.GameProgressInfo.PremiumCoinsQuantity;

        //Load the skills
        _moneyDoubleMultiplier = ProfileServer.SINGLETON.GameProgressInfo.MoneyDoubleMultiplier;
        _premiumMultiplier = ProfileServer.SINGLETON.GameProgressInfo.PremiumDoubleMultiplier;
        _holdBonus = ProfileServer.SINGLETON.GameProgressInfo.HoldBonus;
        _holdBonusMultiplier = ProfileServer.SINGLETON.GameProgressInfo.HoldBonusMultiplier;
        _turboMinerMultiplier = ProfileServer.SINGLETON.GameProgressInfo.TurboMineMultiplier;
        _turboMiner = ProfileServer.SINGLETON.GameProgressInfo.TurboMiner;

        // load stuff for special dronLauncher
        _specialDelivery = ProfileServer.SINGLETON.GameProgressInfo.SpecialDelivery;
        _boxesDelivered = ProfileServer.SINGLETON.GameProgressInfo.BoxesDelivered;
        _boxesToDeliver = ProfileServer.SINGLETON.GameProgressInfo.BoxesToDeliver;

        _shouldRecolectOfflineIncome = ProfileServer.SINGLETON.GameProgressInfo.ShouldRecollectOfflineIncome;
        _recolectedOfflineIncomeMoney = ProfileServer.SINGLETON.GameProgressInfo.RecolectedOfflineIncome;
        _offlineIncomeLevel = ProfileServer.SINGLETON.GameProgressInfo.OfflineIncomeLevel;
        _offlineIncomeQuantity = ProfileServer.SINGLETON.GameProgressInfo.OfflineIncomeQuantity;

        _lastDateUnboxedPremiumCoin = ProfileServer.SINGLETON.GameProgressInfo.UnboxedPremiumUserSettings.LastUnboxedDate;
        // The daily unbox counter resets once 24 hours have passed since the last unbox, counted
        // in elapsed time rather than by calendar date.
        if ((DateTime.Now - _lastDateUnboxedPremiumCoin).TotalDays >= 1)
        {
            _unboxedPremiumCoins = 0;
        }
        else
        {
            //Set the amount of unboxed premium coins
            _unboxedPremiumCoins = ProfileServer.SINGLETON.GameProgressInfo.UnboxedPremiumUserSettings.UnboxedCoins;
        }
        // Keeps the profile's stats and the stats manager in step with the counter just decided.
        ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.UnboxedPremium = _unboxedPremiumCoins;
        StatsManager.SINGLETON.UnboxedPremium = _unboxedPremiumCoins;

        // Subsystems load after the fields above, in the same order SaveGame saves them.
        _pickMiner.LoadSettings();
        _roomController.LoadSettings();
        _casinoChecker.LoadSettings();
        InvestmentsManager.SINGLETON.LoadSettings();
        PowerUpManager.SINGLETON.LoadSettings();
        TaskManager.SINGLETON.LoadSettings();
        StatsManager.SINGLETON.LoadSettings();
        InGameAchievementManager.SINGLETON.LoadSettings();

        //Sound effects settings
        SoundServer.SINGLETON.SetGameVolume(
            ProfileServer.SINGLETON.GameProgressInfo.MusicOn ? 1.0f : 0.0f);

        // The SFX setting is applied at load as well as when toggled.
        if (ProfileServer.SINGLETON.GameProgressInfo.SfxOn)
        {
            FXPlayer.SINGLETON.VolumeOn();
        }
        else
        {
            FXPlayer.SINGLETON.VolumeOff();
        }
    }

    #region Player Actions

    /// <summary>
    /// Waits for the purchase server's shop-start event before attaching the purchase handler.
    /// </summary>
    public void RegisterShopStart()
    {
        PurchasesServer.SINGLETON.RegisterBuyOnlineProductStart(RegisterShopStartDelegate);
    }
    
    /// <summary>
    /// Unregisters itself first so it runs once per registration, then registers a handler for
    /// successful purchases.
    /// </summary>
    public void RegisterShopStartDelegate()
    {
        PurchasesServer.SINGLETON.UnRegisterBuyOnlineProductStart(RegisterShopStartDelegate);
        // The handler receives the purchased product identifier.
        PurchasesServer.SINGLETON.RegisterPurchaseProcessSuccessful(
            (value) => 
            { 
                //  We don't show the rate panel for the premium spin nor in the piggy petition

                if (value != "com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.premiumspin.ToString() &&
                    !value.StartsWith("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.piggybank.ToString()))
                {
                    InterfaceV2.HUDManagerV2.SINGLETON.OpenPanel(InterfaceV2.HUDManagerV2.PanelType.RateMePanel, "BuyInApp");
                }

                // Every purchase except the piggy bank itself (with or without its offer) adds 10 to the piggy bank.
                if (!value.StartsWith("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.piggybank.ToString()))
                {
                    // A prefix match covers every product whose identifier starts with the piggy
                    // bank identifier.
                    HUDManager.SINGLETON.AddBucksPiggyBank(10);
                }

                return;
            });
    }

    /// <summary>
    /// Spends money on the next pick level; returns false, with nothing changed, when the player
    /// cannot afford it.
    /// </summary>
    public bool BuyPick()
    {
        if (_currentMoney >= _pickMiner.NextLevelPrice)
        {
            // The charge is taken before IncreseLevel runs.
            _currentMoney -= _pickMiner.NextLevelPrice;

            _pickMiner.IncreseLevel();
            TaskManager.SINGLETON.PickIncreasedLevel();
            InGameAchievementManager.SINGLETON.PickIncreasedLevel();
            HUDManager.SINGLETON.UpdateTotalMoney(_currentMoney);

            GoogleAnalyticsServer.SINGLETON.SendBuyPickEvent(_pickMiner.CurrentLevel);

            return true;
        }

        return false;
    }

    #endregion Player Actions

    #region Money Methods

    /// <summary>
    /// Draws a red coin worth minus the given fraction of current money; e.g. 1000 money with 0.1
    /// draws -100. The balance itself is not changed here.
    /// </summary>
    public void SubstractCurrentMoney(float multiplier)
    {
        //We use a Red BigCoin to draw discounts
        Money lostMoney = _currentMoney * multiplier * (-1);
        HUDManager.SINGLETON.DrawBigCoin(lostMoney, Color.red, false, false);
    }

    /// <summary>
    /// Spawns a reward coin worth calculateAddedMoney(multiplier); green by default, white when
    /// coloredBigCoin is false.
    /// </summary>
    public void AddCurrentMoney(float multiplier, bool cancelIncrease, bool countForTask, bool coloredBigCoin = true)
    {
        Money money = calculateAddedMoney(multiplier);
        Color bigCoinColor = coloredBigCoin ? Color.green : Color.white;

        HUDManager.SINGLETON.DrawBigCoin(money, bigCoinColor, cancelIncrease, countForTask);
    }

    /// <summary>
    /// Same as AddCurrentMoney, but the coin appears at spawnPosition.
    /// </summary>
    public void AddCurrentMoneyAtPosition(float multiplier, Vector3 spawnPosition, bool cancelIncrease, bool countForTask, bool coloredBigCoin = true)
    {
        Money money = calculateAddedMoney(multiplier);
        Color bigCoinColor = coloredBigCoin ? Color.green : Color.white;

        HUDManager.SINGLETON.DrawBigCoinAtPosition(money, bigCoinColor, spawnPosition, cancelIncrease, countForTask);
    }

    /// <summary>
    /// Reward base: average of investment base income and per-tap value, scaled by multiplier; e.g.
    /// (100 + 20) / 2 × 3 = 180.
    /// </summary>
    Money calculateAddedMoney(float multiplier)
    {
        // No investment income means no reward, whatever the pick earns.
        if (InvestmentsManager.SINGLETON.BaseTotalAmount <= (Money)0)
        {
            return (Money)0;
        }

        return ((InvestmentsManager.SINGLETON.BaseTotalAmount + this.PickMiner.CurrentIncreaseValue) / 2) * multiplier;
    }

    /// <summary>
    /// Central path for adding money: applies bonuses unless cancelled, clamps at zero, feeds tasks
    /// and achievements, refreshes the HUD and can advance the tutorial.
    /// </summary>
    public void IncreaseMoney(Money Increment, bool cancelIncrement, bool countForTask)
    {
        // With bonuses: (Increment + Increment × bonus%) × money double; e.g. 100 with 10% and ×2
        // gives 220. cancelIncrement adds the raw amount.
        Money finalIncrement = cancelIncrement ? Increment : (Increment + (Increment * (_coinBonus * 0.01f))) * _moneyDoubleMultiplier;

        _currentMoney = _currentMoney + finalIncrement;
        // A negative Increment cannot take the balance below zero.
        if (_currentMoney < (Money)0f)
        {
            _currentMoney = (Money)0;
        }

        //Increment for Task Completion
        if (countForTask)
        {
            TaskManager.SINGLETON.MoneyAdded(finalIncrement);
        }

        //In-Game Achievement logic
        InGameAchievementManager.SINGLETON.MoneyEarned();

        //Update HUD Manager With new values
        HUDManager.SINGLETON.UpdateTotalMoney(_currentMoney);
        HUDManager.SINGLETON.UpdatePremiumCoins(_currentPremiumCoin);

        // Some tutorial steps advance only once the balance reaches a target.
        if (_isTutorial)
        {
            bool activate_task = false;
            // Parallel lists: step i needs MONEY_COUNT_VALUES[i]; the loop advances the tutorial
            // at most once per call.
            for (int i = 0; i < TutorialController.MONEY_COUNT_STEP.Count && !activate_task; i++)
            {
                if (_tutorialController.CurrentStep == TutorialController.MONEY_COUNT_STEP[i] && _currentMoney >= TutorialController.MONEY_COUNT_VALUES[i])
                {
                    activate_task = true;
                    _tutorialController.ExecuteNextStepDelayedFloat(0.0f);
                }
            }
        }
    }

    /// <summary>
    /// Subtracts with no floor and no HUD refresh.
    /// </summary>
    public void DecreseCurrentMoney(Money decreaseMoney)
    {
        _currentMoney = _currentMoney - decreaseMoney;
    }


    #endregion Money Methods

    #region Offline Income Money Methods

    /// <summary>
    /// Pays out pending offline income as a green coin, adds 1 to the piggy bank, clears the amount
    /// and marks it collected.
    /// </summary>
    public void GatherOfflineIncomeMoney()
    {
        // Passes true as the third argument, the same position where AddCurrentMoney passes
        // cancelIncrease.
        HUDManager.SINGLETON.DrawBigCoin(_offlineIncomeMoney, Color.green, true, false);
        HUDManager.SINGLETON.AddBucksPiggyBank(1);
        // Cleared after the coin is drawn so the amount cannot be paid twice.
        _offlineIncomeMoney = (Money)0;
        _recolectedOfflineIncomeMoney = true;
        HUDManager.SINGLETON.OpenPiggyBankReminderPanel();
    }

    #endregion Offline Income Money Methods

    /// <summary>
    ///	Method to start a TapMultiplier.
    /// </summary>
    /// <param name="duration">Duration in second.</param>
    /// <param name="multiplier">Multiplier multiplier.</param>
    public void StartTapMultiplier(float duration, float multiplier)
    {
        // Added once: a multiplier started while one runs is finished (and removed) only once.
        if (!_tapMultiplierActivated)
            LevelManager.GameFlow.AddPauseTask(LevelManager.GameFlow.PauseTasks.TapMultiplierActive);

        // A new start while one runs replaces the multiplier value.
        _tapMultiplierActivated = true;
        _tapMultiplier = multiplier;

        _bubbleController.CloseBubble();

        // The HUD runs the countdown for the given duration.
        HUDManager.SINGLETON.StartTapMultiplier(duration, multiplier);

        SoundServer.SINGLETON.PlayBGMusic((int)SoundServer.BGMusic.BGM2, true);
    }

    /// <summary>
    /// Ends the multiplier: unregisters the pause task, resets the multiplier to 1 and restores
    /// normal music.
    /// </summary>
    public void FinishTapMultiplier()
    {
        LevelManager.GameFlow.RemovePauseTask(LevelManager.GameFlow.PauseTasks.TapMultiplierActive);
        _tapMultiplierActivated = false;
        // 1 makes the tap multiplier neutral in tap value and AdditiveMoney.
        _tapMultiplier = 1;

        //sound
        HUDManager.SINGLETON.FinishTapMultiplier();
        SoundServer.SINGLETON.PlayBGMusic((int)SoundServer.BGMusic.BGM1, true);
    }

    #region Investments

    /// <summary>
    /// investmentID indexes the investments table, so it must be a valid index.
    /// </summary>
    public bool BuyInvestment(int investmentID)
    {
        InvestmentItem investmentToBuy = GameValues.InvestmentsInfo.InvList[investmentID];

        // Affordable when the price does not exceed current money; otherwise returns false and
        // nothing changes.
        if (investmentToBuy.Price <= _currentMoney)
        {
            _currentMoney = _currentMoney - investmentToBuy.Price;

            InvestmentsManager.SINGLETON.BuyInvestment(investmentID);

            // The event reads the investment's quantity after the manager's purchase has run.
            GoogleAnalyticsServer.SINGLETON.SendInvestmentEvent(
                investmentID,
                investmentToBuy.CurrentQuantity,
                HUDManager.SINGLETON.GetPick().CurrentLevel);

            HUDManager.SINGLETON.UpdateTotalMoney(_currentMoney);

            return true;
        }

        return false;
    }

    #endregion Investments

    #region Game Modes

    /// <summary>
    /// Pauses the game, stops automatic income and shows the sleep window.
    /// </summary>
    public void ActivateSleepMode()
    {
        // Added without checking the flag, so each call needs its own DeactivateSleepMode to
        // unpause.
        LevelManager.GameFlow.AddPauseTask(LevelManager.GameFlow.PauseTasks.SleepModeActive);
        _sleepModeActivated = true;

        //Stop Automatics
        InvestmentsManager.SINGLETON.CancelAutomaticMoneyCollector();

        //Open Popup Window
        HUDManager.SINGLETON.ShowSleepModeWindow();
    }

    /// <summary>
    /// Undoes ActivateSleepMode: unpauses, restarts automatic income and hides the window.
    /// </summary>
    public void DeactivateSleepMode()
    {
        LevelManager.GameFlow.RemovePauseTask(LevelManager.GameFlow.PauseTasks.SleepModeActive);
        _sleepModeActivated = false;

        //Restart Automatics
        InvestmentsManager.SINGLETON.LaunchAutomaticMoneyCollector();

        //Close popupWindow
        HUDManager.SINGLETON.HideSleepModeWindow();
    }

    #endregion Game Modes

    /// <summary>
    /// Adds premium coins, doubled by the premium multiplier unless disabled; e.g. 5 × 2 = 10.
    /// Achievement stats count the multiplied amount.
    /// </summary>
    public void AddPremiumCoin(int quantity, bool countForAchievement = false, bool doubleMultiplierEnabled = true)
    {
        int finalPremiumValue = quantity * (doubleMultiplierEnabled ? _premiumMultiplier : 1);

        _currentPremiumCoin += finalPremiumValue;

        HUDManager.SINGLETON.UpdatePremiumCoins(_currentPremiumCoin);

        if (countForAchievement)
        {
            ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.PremiumEarned += finalPremiumValue;
            InGameAchievementManager.SINGLETON.PremiumEarned();
        }
    }

    /// <summary>
    /// Only spawns a coin visually; the balance changes elsewhere.
    /// </summary>
    public void SpawnPremiumCoin(int quantity)
    {
        HUDManager.SINGLETON.DrawPremiumCoin(quantity, false, false);
    }

    public void SpawnCasinoCoin(int quantity)
    {
        HUDManager.SINGLETON.DrawCasinoCoin(quantity);
    }

    /// <summary>
    /// Spends premium coins when the balance covers the price; a price equal to the balance is
    /// allowed.
    /// </summary>
    public bool BuyWithPremiumCoin(int price)
    {
        if (price > _currentPremiumCoin)
        {
            return false;
        }
        else
        {
            _currentPremiumCoin -= price;
            HUDManager.SINGLETON.UpdatePremiumCoins(_currentPremiumCoin);
            return true;
        }
    }

    #region Casino

    public void ActivateCasinoFirstSpinOfDay()
    {
        HUDManager.SINGLETON.ActivateFreeSpinCasino();
    }

    /// <summary>
    /// Resets the day in the casino checker and turns off the free-spin display.
    /// </summary>
    public void DeactivateCasinoFirstSpinOfDay()
    {
        _casinoChecker.ResetDay();

        HUDManager.SINGLETON.DeactivateFreeSpinCasino();
    }

    #endregion Casino

    #region Unboxing Premium

    /// <summary>
    /// Unboxes up to quantity coins within the daily cap; e.g. at 23 asking for 5 yields 2 and the
    /// counter reaches 25.
    /// </summary>
    public int AddUnboxedPremiumCoins(int quantity)
    {
        int unboxed = 0;

        for (int i = 0; i < quantity && CanUnboxPremiumCoin(); i++)
        {
            unboxed++;
            _unboxedPremiumCoins++;

            TaskManager.SINGLETON.PremiumUnboxed();
        }

        // The date moves only when something was unboxed, so a call at the cap does not extend the
        // 24-hour window.
        if(unboxed > 0)
        {
            _lastDateUnboxedPremiumCoin = DateTime.Now;
        }

        HUDManager.SINGLETON.DrawUnboxedPremiumLabel(_unboxedPremiumCoins);

        StatsManager.SINGLETON.UnboxedPremium += unboxed;

        // The coin applies the premium multiplier when it arrives; the counter above holds
        // unmultiplied coins.
        HUDManager.SINGLETON.DrawPremiumCoin(unboxed, false, false);

        return unboxed;
    }

    /// <summary>
    /// Daily cap: 25 unboxed coins per 24-hour window.
    /// </summary>
    public bool CanUnboxPremiumCoin()
    {
        return _unboxedPremiumCoins < 25;
    }

    /// <summary>
    /// Zeroes the daily counter here and in the stats manager without touching the unbox date.
    /// </summary>
    public void ResetUnboxPremium()
    {
        _unboxedPremiumCoins = 0;

        StatsManager.SINGLETON.UnboxedPremium = 0;
    }

    #endregion Unboxing Premium

    #region Avatar Methods

    /// <summary>
    /// Opens avatar creation: pauses the game, opens the avatar panel, hides and disables menu and
    /// scene controls, and sends away the drone and the bubble.
    /// </summary>
    public void ActivateAvatarCreation()
    {
        _avatarCreationActivated = true;
        LevelManager.GameFlow.AddPauseTask(LevelManager.GameFlow.PauseTasks.AvatarCreationActive);

        InterfaceV2.HUDManagerV2.SINGLETON.OpenPanel(InterfaceV2.HUDManagerV2.PanelType.AvatarPanel);
        HUDManager.SINGLETON.CloseMenuPanel();
        HUDManager.SINGLETON.HideSceneButtons();
        HUDManager.SINGLETON.DisableMenuButtons();

        //ensure that the dron is not in scene
        _dronLauncher.DronElement.LeaveScene();

        _bubbleController.CloseBubble();
    }

    /// <summary>
    /// Closes avatar creation; controls are restored only outside the tutorial, which manages them
    /// itself.
    /// </summary>
    public void DeactivateAvatarCreation()
    {
        _avatarCreationActivated = false;
        LevelManager.GameFlow.RemovePauseTask(LevelManager.GameFlow.PauseTasks.AvatarCreationActive);

        InterfaceV2.HUDManagerV2.SINGLETON.ClosePanel(InterfaceV2.HUDManagerV2.PanelType.AvatarPanel);

        if (!_isTutorial)
        {
            //restore hud active buttons
            HUDManager.SINGLETON.ShowSceneButtons();
            HUDManager.SINGLETON.EnableMenuButtons();
        }
    }

    #endregion Avatar Methods

    #region Game Methods

    /// <summary>
    /// Restarts progress: raises the stored reset bonus from the pick level, counts the reset,
    /// zeroes money and resets each subsystem and panel.
    /// </summary>
    public void ResetGame()
    {
        // process Reset bonus
        float resetGameBonus = PlayerPrefs.GetFloat("ResetBonus");

        // A pick still at level 1 earns no extra reset bonus.
        if (HUDManager.SINGLETON.GetPick().CurrentLevel == 1)
        {
            resetGameBonus = resetGameBonus;
        }
        else
        {
            // Adds ceil(level × per-level bonus), clamped to 0..30, as a fraction; e.g. level 12
            // with 1.5 gives 18, adding 0.18, and each reset adds at most 0.30.
            resetGameBonus = resetGameBonus + Mathf.Clamp(Mathf.CeilToInt(
                HUDManager.SINGLETON.GetPick().CurrentLevel * GameValues.OtherValues.ResetGameBonusPerLevel),
                0, 
                30) / 100.0f;
        }

        PlayerPrefs.SetFloat("ResetBonus", resetGameBonus);
        ProfileServer.SINGLETON.GameProgressInfo.ResetGameCount++;

        // Money is zeroed before the analytics event and the HUD refresh further down.
        _currentMoney = (Money)0;


        //Google Analytics Event
        GoogleAnalyticsServer.SINGLETON.SendResetEvent(
            _pickMiner.CurrentLevel,
            ProfileServer.SINGLETON.GameProgressInfo.ResetGameCount);

        InGameAchievementManager.SINGLETON.GameReset();
        InvestmentsManager.SINGLETON.ResetAllInvestments();
        PowerUpManager.SINGLETON.ResetGame();
        _pickMiner.ResetPick();
        _roomController.ResetRoom();
        StatsManager.SINGLETON.ResetGame();


        // Starts a fresh task after the managers have been reset.
        TaskManager.SINGLETON.SetNewTask();



        // HUD and panels refresh after the game state has been reset, so they show the new values.
        HUDManager.SINGLETON.ResetGame();
        HUDManager.SINGLETON.UpdateTotalMoney(_currentMoney);
        InterfaceV2.PaywallManager.SINGLETON.Reset();
        HUDManager.SINGLETON.StorePanel.ResetRooms();
        HUDManager.SINGLETON.InvestmentsPanel.TryAddPaywalls();
        HUDManager.SINGLETON.InvestmentsPanel.UnlockInvestments();
        HUDManager.SINGLETON.InvestmentsPanel.UpdateValues();
        HUDManager.SINGLETON.ImprovementsPanel.UpdateValues();
        InterfaceV2.PaywallManager.SINGLETON.UpdateValues();

        //send Last Social Data
        _socialButtons.SubmitLeaderboard();
    }

    /// <summary>
    /// Ends the tutorial: unpauses, sets GameSaved so SaveGame starts writing, restores the HUD,
    /// saves and starts the timers.
    /// </summary>
    public void FinishTutorial()
    {
        _isTutorial = false;
        LevelManager.GameFlow.RemovePauseTask(LevelManager.GameFlow.PauseTasks.TutorialActive);
        // Must come before SaveGame, which does nothing while this flag is false.
        ProfileServer.SINGLETON.GameProgressInfo.GameSaved = true;
        HUDManager.SINGLETON.DeactivateTutorial();
        HUDManager.SINGLETON.StarterPackButton.TryStartOrTryResumeOffer();
        HUDManager.SINGLETON.ActivateAchievementNotification();
        HUDManager.SINGLETON.UnlockSceneButtons();
        HUDManager.SINGLETON.ShowSceneButtons();
        SaveGame(false);
        StartTimers();
    }

    #endregion Game Methods

    #region Character State

    //Change Miner logic state
    public void ChangeState(Constants.GameplayInfo.InputState newState)
    {
        // Maps input states to avatar animations; Stopped and any unlisted value give Idle.
        switch (newState)
        {
            case Constants.GameplayInfo.InputState.Normal:
                _avatarController.ChangeState(Constants.AvatarInfo.AvatarState.Normal);
                break;
            case Constants.GameplayInfo.InputState.Fast:
                _avatarController.ChangeState(Constants.AvatarInfo.AvatarState.Fast);
                break;
            case Constants.GameplayInfo.InputState.Stopped:
            default:
                _avatarController.ChangeState(Constants.AvatarInfo.AvatarState.Idle);
                break;
        }
    }

    #endregion Character State

    #region Settings

    public void ToggleMusic()
    {
        // Flips the stored flag; it is written with the next save.
        ProfileServer.SINGLETON.GameProgressInfo.MusicOn = !ProfileServer.SINGLETON.GameProgressInfo.MusicOn;

        SoundServer.SINGLETON.SetGameVolume(
            ProfileServer.SINGLETON.GameProgressInfo.MusicOn ? 1.0f : 0.0f);

        if(ProfileServer.SINGLETON.GameProgressInfo.MusicOn)
        {
            // Restarts background music when music is switched back on.
            SoundServer.SINGLETON.PlayBGMusic((int)SoundServer.BGMusic.BGM1, false);
        }
    }

    public void ToggleSFX()
    {
        ProfileServer.SINGLETON.GameProgressInfo.SfxOn = !ProfileServer.SINGLETON.GameProgressInfo.SfxOn;

        if (ProfileServer.SINGLETON.GameProgressInfo.SfxOn)
        {
            FXPlayer.SINGLETON.VolumeOn();
        }
        else
        {
            FXPlayer.SINGLETON.VolumeOff();
        }
    }

    /// <summary>
    /// Turning notifications off cancels every scheduled local notification; turning them on
    /// schedules nothing here.
    /// </summary>
    public void ToggleNotificaltions()
    {
        ProfileServer.SINGLETON.GameProgressInfo.NotificationsOn = !ProfileServer.SINGLETON.GameProgressInfo.NotificationsOn;

        if (!ProfileServer.SINGLETON.GameProgressInfo.NotificationsOn)
        {
            LocalNotificationsServer.SINGLETON.CancelAllScheduledLocalNotifications();
        }
    }

    #endregion Settings

    #region TutorialCheck

    /// <summary>
    /// Check if is the tutorial and activate is.
    /// </summary>
    /// <returns></returns>
    IEnumerator CheckTutorial()
    {
        // Buttons are disabled and the tutorial overlay shown while the profile is checked.
        HUDManager.SINGLETON.InitialButtonsActive(false);

        HUDManager.SINGLETON.ActivateTutorial();

        // Short wait before reading GameSaved.
        yield return new WaitForSeconds(0.1f);

        // A saved game skips the tutorial; otherwise the tutorial starts and keeps the game paused
        // until FinishTutorial.
        if (ProfileServer.SINGLETON.GameProgressInfo.GameSaved)
        {
            HUDManager.SINGLETON.DeactivateTutorial();
            HUDManager.SINGLETON.SetActiveTaskLabel(true);
            HUDManager.SINGLETON.SetAvatarCreationName(ProfileServer.SINGLETON.GameProgressInfo.AvatarUserSettings.Name);
            HUDManager.SINGLETON.UnlockSceneButtons();
            HUDManager.SINGLETON.ShowSceneButtons();

            StartTimers();

            StartCoroutine(FirstIncomeCollectionCoroutine());
        }
        else
        {
            _isTutorial = true;
            LevelManager.GameFlow.AddPauseTask(LevelManager.GameFlow.PauseTasks.TutorialActive);
            
            _tutorialController.ExecuteNextStep();

            //Enable Inputs for Tutorial
            InputController.enabled = true;
        }

        // Set on both branches, after the tutorial decision.
        _gameInitialized = true;

        CheckShowNewsPanel();

        HUDManager.SINGLETON.UnlockPiggyBankPanel();
        RegisterShopStart();
    }

    /// <summary>
    /// Checks offline income at startup, waiting until any running tap multiplier ends plus half a
    /// second.
    /// </summary>
    private IEnumerator FirstIncomeCollectionCoroutine()
    {
        if (TapMultiplierActivated)
        {
            yield return new WaitForSeconds(PowerUpManager.SINGLETON.TapMultiplierDurationLeft + 0.5f);
        }

        // Calculate Offline Incomes
        _offlineIncomeMoney = InvestmentsManager.SINGLETON.GatherOfflineIncomes();
        // Uses the investments' last saved date instead of the focus-loss time; the same minimum
        // time and 1-unit threshold apply.
        if (ProfileServer.SINGLETON.GameProgressInfo.InvestmentsSettings.LastDate > DateTime.MinValue
            && DateTime.Now - ProfileServer.SINGLETON.GameProgressInfo.InvestmentsSettings.LastDate
                > Constants.GameplayInfo.OFFLINE_EARNINGS_LOST_FOCUS_MIN_TIME
            && _offlineIncomeMoney >= (Money)1f)
        {
            _recolectedOfflineIncomeMoney = false;
            _offlineIncomeLevel = _offlineIncomeMoney.CurrentLevel;
            // Reads through the property, which returns the same field assigned just above.
            _offlineIncomeQuantity = OfflineIncomeMoney.NumericValue;
            EnableOfflineIcon();
        }

        // If we have something to recolect we need to AutomaticMoneyCollect to continue adding it.
        if (_shouldRecolectOfflineIncome)
        {
            // A pending uncollected amount from the last session replaces the freshly gathered one
            // and keeps the icon shown.
            _offlineIncomeMoney = new Money(_offlineIncomeQuantity, _offlineIncomeLevel);
            EnableOfflineIcon();
        }
    }

    void CheckShowNewsPanel()
    {
        // CheckUpdate caches its result, so later calls return the same status.
        BootStatus boot = CheckUpdate();

        if (boot == BootStatus.UPDATE)
        {
            HUDManager.SINGLETON.ShowNewsPanel();
        }
    }

    #endregion TutorialCheck

    /// <summary>
    /// Compares the stored version with the version in code: none stored is NEWGAME, equal is
    /// NORMAL, anything else is UPDATE.
    /// </summary>
    public BootStatus CheckUpdate()
    {
        if(!bootStatusChecked)
        {
            string savedversion = PlayerPrefs.GetString("SavedVersion", string.Empty);

            if (savedversion == string.Empty)
            {
                bootStatus = BootStatus.NEWGAME;
            }
            else if (savedversion == "2.6.13")
            {
                bootStatus = BootStatus.NORMAL;
            }
            else
            {
                bootStatus = BootStatus.UPDATE;
            }

            bootStatusChecked = true;

            // Stored after comparing, so the next launch with the same version reads NORMAL.
            PlayerPrefs.SetString("SavedVersion", "2.6.13");
            PlayerPrefs.Save();
        }

        return bootStatus;
    }

    /// <summary>
    /// Starts the drone and card timers once play begins, from a saved game or the end of the
    /// tutorial.
    /// </summary>
    void StartTimers()
    {
        HUDManager.SINGLETON.UpdateDronLauncher();
        // Re-enables the drone during a special delivery while delivered boxes do not exceed the
        // target; e.g. 3 of 5 qualifies, and so does 5 of 5.
        if (SINGLETON.SpecialDelivery && SINGLETON.BoxesDelivered <= SINGLETON.BoxesToDeliver)
        {
            SINGLETON.DronDisabled = false;
        }
        _cardSelectionLauncher.ResetTimer();
        _dronLauncher.ResetTimer();
    }

    public void CalculateCoinBonus()
    {
        _coinBonusController.CalculateCoinBonus();
    }

    /// <summary>
    /// Shows the offline earnings button and flags income as waiting to be collected.
    /// </summary>
    public void EnableOfflineIcon()
    {
        InterfaceV2.HUDManagerV2.SINGLETON.UnlockButton(InterfaceV2.HUDManagerV2.PanelType.OffLineEarningsPanel);
        InterfaceV2.HUDManagerV2.SINGLETON.ShowButton(InterfaceV2.HUDManagerV2.PanelType.OffLineEarningsPanel);

        ShouldRecolectOfflineIncome = true;
    }

    /// <summary>
    /// Hides the button and marks the income as handled: nothing pending, already collected.
    /// </summary>
    public void DisableOfflineIcon()
    {
        InterfaceV2.HUDManagerV2.SINGLETON.HideButton(InterfaceV2.HUDManagerV2.PanelType.OffLineEarningsPanel);
        InterfaceV2.HUDManagerV2.SINGLETON.LockButton(InterfaceV2.HUDManagerV2.PanelType.OffLineEarningsPanel);

        ShouldRecolectOfflineIncome = false;
        RecolectedIncomeMoney = true;
    }

    /// <summary>
    /// Called when leaving the main menu; the bubble is redrawn 0.1 seconds after the drone
    /// launcher refresh.
    /// </summary>
    public void OnReturnToGameplay()
    {
        _dronLauncher.DronElement.UnmuteDron();
        _closeMainMenuChecker.MenuClose();
        StartCoroutine(PostReturnToGameplay());
    }

    IEnumerator PostReturnToGameplay()
    {
        HUDManager.SINGLETON.UpdateDronLauncher();
        yield return new WaitForSeconds(0.1f);
        _bubbleController.DrawBubbleAfterReturnToGameplay();
    }

    /// <summary>
    /// Opening the menu mutes the drone and disables it during a special delivery; StartTimers
    /// re-enables it.
    /// </summary>
    public void OnOpenMainMenu()
    {
        if (SINGLETON.SpecialDelivery)
        {
            SINGLETON.DronDisabled = true;
        }
        _dronLauncher.DronElement.MuteDron();
    }

    public void ResetCardSelectionLauncher()
    {
        _cardSelectionLauncher.ResetTimer();
    }

    public bool IsAvatarCreationActivated()
    {
        return _avatarCreationActivated;
    }

    /// <summary>
    /// Releases cached component references when the object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        _inputController = null;
        _avatarController = null;
        _pickMiner = null;
        _casinoChecker = null;
        _bubbleController = null;
        _cardSelectionLauncher = null;
        _dronLauncher = null;
        _coinBonusController = null;
        _socialButtons = null;
        _roomController = null;
        _sleepModeDetector = null;
        _closeMainMenuChecker = null;
        _tutorialController = null;
    }

    #region Private Variables

    //Money System
    private DateTime _lastDateUnboxedPremiumCoin;
    /// <summary>
    /// Assigned in Awake; loads settings on start and on some focus gains.
    /// </summary>
    private CasinoFirstSpinOfDayChecker _casinoChecker;
    private BubbleController _bubbleController;
    private CardSelectionLauncher _cardSelectionLauncher;

    //Offline Income
    private int _offlineIncomeLevel = 0;
    private float _offlineIncomeQuantity = 0.0f;

    //DRON Launcher
    private DronLauncher _dronLauncher;

    //avatar
    private bool _avatarCreationActivated = false;

    //sleepmode
    private SleepModeDetector _sleepModeDetector;

    //coinBonus
    private float _coinBonus = 0.0f;
    /// <summary>
    /// 1 outside a tap multiplier; set by StartTapMultiplier and reset by FinishTapMultiplier.
    /// </summary>
    private float _tapMultiplier = 1.0f;
    /// <summary>
    /// Applied to bonus-eligible income and to AdditiveMoney.
    /// </summary>
    private float _moneyDoubleMultiplier = 1.0f;
    /// <summary>
    /// Integer factor on premium coins unless AddPremiumCoin is told to skip it.
    /// </summary>
    private int _premiumMultiplier = 1;
    private bool _holdBonus = false;
    private int _holdBonusMultiplier = 1;
    private bool _turboMiner = false;
    private float _turboMinerMultiplier = 1.0f;

    //CLose Main Meu Checker Reference
    private CloseMainMenuChecker _closeMainMenuChecker;

    //tutorial
    private TutorialController _tutorialController;
    private bool _isTutorial = false;
    private CoinBonusController _coinBonusController;

    //Recolect Income
    private bool _recolectedOfflineIncomeMoney = true;
    private Money _offlineIncomeMoney = (Money)0f;

    //boot
    private bool _gameInitialized = false;

    //DronLauncher
    private bool _dronDisabled = false;

    NGUISocialButtons _socialButtons;

    /// <summary>
    /// Special-delivery progress; StartTimers compares delivered boxes with the target.
    /// </summary>
    private bool _specialDelivery = false;
    private int _boxesDelivered = 0;
    private int _boxesToDeliver = 0;

    /// <summary>
    /// Time focus was last lost; DateTime.MinValue until the first loss.
    /// </summary>
    private DateTime _lostFocusDate;

    public bool RecolectedIncomeMoney
    {
        get { return _recolectedOfflineIncomeMoney; }
        set { _recolectedOfflineIncomeMoney = value; }
    }
    public bool ShouldRecolectOfflineIncome
    {
        get { return _shouldRecolectOfflineIncome; }
        set { _shouldRecolectOfflineIncome = value; }
    }
    public float CoinBonus { get { return _coinBonus; } set { _coinBonus = value; } }

    public float MoneyDoubleMultiplier { get { return _moneyDoubleMultiplier; } set { _moneyDoubleMultiplier = value; } }

    public int PremiumDoubleMultiplier { get { return _premiumMultiplier; } set { _premiumMultiplier = value; } }

    public bool HoldBonus { get { return _holdBonus; } set { _holdBonus = value; } }

    public bool TurboMiner { get { return _turboMiner; } set { _turboMiner = value; } }

    public bool SpecialDelivery { get { return _specialDelivery; } set { _specialDelivery = value; } }
    public bool DronDisabled { get { return _dronDisabled; } set { _dronDisabled = value; } }

    public int BoxesDelivered { get { return _boxesDelivered; } set { _boxesDelivered = value; } }
    public int BoxesToDeliver { get { return _boxesToDeliver; } set { _boxesToDeliver = value; } }

    public int HoldBonusMultiplier { get { return _holdBonusMultiplier; } set { _holdBonusMultiplier = value; } }

    public float TurboMineMultiplier { get { return _turboMinerMultiplier; } set { _turboMinerMultiplier = value; } }

    #endregion Private Variables
}
