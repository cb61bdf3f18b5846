/*
 * Tracks tiered in-game achievements for one scene instance. It loads the achievement table, files
 * each entry's position into one index list per achievement type, and offers event methods that
 * gameplay calls when investments, taps, money, boxes, pick levels, room items or resets change.
 * Each event method scans only its type's index list and compares the current tier's target with
 * live game statistics. On a match it calls SetNewAchievementCompleted, which shows the popup,
 * advances TierProgress and refreshes the HUD and coin bonus. Most event methods call themselves
 * again after any completion, so one event can clear several tiers. Progress, viewed tiers and
 * room exit flags are saved to the profile by position, and a coroutine judges tap speed over
 * fixed time windows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InGameAchievementManager : MonoBehaviour
{
    /// <summary>
    /// Every achievement entry in table order. A position in this list is the achievement ID used
    /// by the index lists, by the one-based term numbers and by the saved profile lists.
    /// </summary>
    private List<InGameAchievementBase> _achievementList = new List<InGameAchievementBase>();

    [Header("Localization")]
    public string DescriptionTerm;
    public string TitleTerm;

    /// <summary>
    /// Set by the first instance to wake, so SINGLETON stays null until some instance's Awake has
    /// run.
    /// </summary>
    private static InGameAchievementManager _instance = null;
    public static InGameAchievementManager SINGLETON
    {
        get { return _instance; }
    }

    /// <summary>
    /// Each of these lists holds positions in _achievementList for the achievements of one type.
    /// InitializeTable fills them, so an event method visits only the entries it can complete.
    /// </summary>
    private List<int> BuyInvestmentIndices = new List<int>();
    private List<int> InvestmentOfflineIndices = new List<int>();
    private List<int> EveryInvestmentIndices = new List<int>();
    private List<int> LoseInvestmentIndices = new List<int>();
    private List<int> BoxOpenedIndices = new List<int>();
    private List<int> PremiumEarnedIndices = new List<int>();
    private List<int> TapCountIndices = new List<int>();
    private List<int> MoneyEarnedIndices = new List<int>();
    private List<int> TapSpeedIndices = new List<int>();
    private List<int> UpgradePickIndices = new List<int>();
    private List<int> UpgradePickTapLimitIndices = new List<int>();
    private List<int> UpgradePickRoomLimitIndices = new List<int>();
    private List<int> GameResetIndices = new List<int>();
    private List<int> RoomNoInvestmentIndices = new List<int>();

    /// <summary>
    /// Touches reported through ScreenTappedSpeed since the tap-speed coroutine's last non-empty
    /// window. The coroutine compares it with tier targets and then sets it back to zero.
    /// </summary>
    private int _tapFastTouchCount;

    /// <summary>
    /// Returns the live list rather than a separate one, so callers read the same tier state the
    /// event methods update.
    /// </summary>
    public List<InGameAchievementBase> AchievementList
    {
        get { return _achievementList; }
    }

    void Awake()
    {
        // A later instance destroys its own GameObject, which leaves the first instance as
        // SINGLETON.
        if(_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
        // The table is built here, before Start, so the coroutine and every event method find
        // their index lists already filled.
        InitializeTable();
    }

    private void Start()
    {
        // The coroutine runs for the life of the component and checks tap speed once per window.
        StartCoroutine(TapSpeedCheckCoroutine());
    }

    public void SaveSettings()
    {
        // The four profile lists are emptied and rebuilt so that entry i matches achievement i.
        // LoadSettings reads them back by the same positions.
        ProfileServer.SINGLETON.GameProgressInfo.InGameAchievementUserSettings.TierCompletionList.Clear();
        ProfileServer.SINGLETON.GameProgressInfo.InGameAchievementUserSettings.TierViewedList.Clear();
        ProfileServer.SINGLETON.GameProgressInfo.InGameAchievementUserSettings.ViewedList.Clear();
        ProfileServer.SINGLETON.GameProgressInfo.InGameAchievementUserSettings.UpgradePickRoomLimitExited.Clear();
        for (int i = 0; i < _achievementList.Count; i++)
        {
            ProfileServer.SINGLETON.GameProgressInfo.InGameAchievementUserSettings.TierCompletionList.Add(_achievementList[i].TierProgress);
            ProfileServer.SINGLETON.GameProgressInfo.InGameAchievementUserSettings.TierViewedList.Add(_achievementList[i].TierViewed);
            // Only room-limit achievements add exit flags. They are appended in table order, one
            // per entry of each achievement's RoomExit list.
            if (_achievementList[i].Type == Constants.AchievementInfo.InGameAchievementType.UpgradePickRoomLimit)
            {
                for (int j = 0; j < ((InGameAchievementUpgradePickRoomLimit)_achievementList[i]).RoomExit.Count; j++)
                {
                    ProfileServer.SINGLETON.GameProgressInfo.InGameAchievementUserSettings.UpgradePickRoomLimitExited.Add(((InGameAchievementUpgradePickRoomLimit)_achievementList[i]).RoomExit[j]);
                }
            }
        }
    }

    public void LoadSettings()
    {
        // An empty viewed list is passed to ResetTierViewedList before the loop below indexes into
        // it.
        if (ProfileServer.SINGLETON.GameProgressInfo.InGameAchievementUserSettings.TierViewedList.Count == 0)
        {
            ProfileServer.SINGLETON.GameProgressInfo.InGameAchievementUserSettings.ResetTierViewedList();
        }
        // Both saved lists must hold at least one entry per achievement. Entry i restores
        // achievement i, so reordering the constants table pairs saved progress with the wrong
        // achievements.
        for (int i = 0; i < _achievementList.Count; i++)
        {
            _achievementList[i].TierProgress = ProfileServer.SINGLETON.GameProgressInfo.InGameAchievementUserSettings.TierCompletionList[i];
            _achievementList[i].TierViewed = ProfileServer.SINGLETON.GameProgressInfo.InGameAchievementUserSettings.TierViewedList[i];
        }

        // The saved flags are one flat list, every flag of each room-limit achievement in turn, as
        // SaveSettings appends them.
        int exitIndex = 0;
        for(int i = 0; i < UpgradePickRoomLimitIndices.Count; i++)
        {
            for (int j = 0; j < ((InGameAchievementUpgradePickRoomLimit)_achievementList[UpgradePickRoomLimitIndices[i]]).RoomExit.Count; j++)
            {
                ((InGameAchievementUpgradePickRoomLimit)_achievementList[UpgradePickRoomLimitIndices[i]]).RoomExit[j] = ProfileServer.SINGLETON.GameProgressInfo.InGameAchievementUserSettings.UpgradePickRoomLimitExited[exitIndex++];
            }
        }

        // Brings the notification badge in line with the restored progress and viewed tiers.
        CheckAchievementsViewed();
    }

    /// <summary>
    /// The popup text is built before TierProgress is incremented, so GetAchievementDescription
    /// still reads the tier just completed. The panel refresh and the coin bonus run after the
    /// increment and see the new count.
    /// </summary>
    void SetNewAchievementCompleted(int achievementID)
    {
        HUDManager.SINGLETON.ShowAchievementPopup(I2.Loc.LocalizationManager.GetTermTranslation(string.Format(TitleTerm, achievementID + 1)),
            GetAchievementDescription(achievementID), _achievementList[achievementID].SpriteName);
        HUDManager.SINGLETON.ActivateAchievementNotification();
        _achievementList[achievementID].TierProgress++;
        InterfaceV2.HUDManagerV2.SINGLETON.UpdateValues(InterfaceV2.HUDManagerV2.PanelType.AchievementsPanel);
        LevelManager.SINGLETON.CalculateCoinBonus();
    }

    public void CheckAchievementsViewed()
    {
        bool allCompleted = true;
        // The loop stops at the first achievement that has a completed tier the player has not
        // viewed. Example: TierProgress 2 with TierViewed 1 sets allCompleted to false and turns
        // the notification on. Achievements with no progress never count.
        for (int i = 0; i < _achievementList.Count && allCompleted; i++)
        {
            if(_achievementList[i].TierProgress > 0 && _achievementList[i].TierViewed < _achievementList[i].TierProgress)
            {
                allCompleted = false;
            }
        }

        if(allCompleted)
        {
            HUDManager.SINGLETON.DeactivateAchievementNotification();
        }
        else
        {
            HUDManager.SINGLETON.ActivateAchievementNotification();
        }
    }

    /// <summary>
    /// Handles two achievement kinds after one investment's quantity rises. Buy-investment
    /// achievements name one investment per tier. Example: InvestmentID 3, 5 with Values 10, 25
    /// completes tier 0 when investment 3 reaches 10; tier 1 then waits for investment 5.
    /// </summary>
    public void InvestmentIncreased(int investmentID)
    {
        bool achievementCompleted = false;
        bool foundAchievement = false;
        int tierProgress = 0;
        InGameAchievementInvestments aInvestment;
        // foundAchievement ends the scan at the first achievement whose current tier names
        // investmentID, even when that investment's quantity is still short.
        for(int i = 0; i < BuyInvestmentIndices.Count && !foundAchievement; i++)
        {
            tierProgress = _achievementList[BuyInvestmentIndices[i]].TierProgress;
            aInvestment = (InGameAchievementInvestments)_achievementList[BuyInvestmentIndices[i]];
            if (tierProgress < aInvestment.InvestmentID.Count && aInvestment.InvestmentID[tierProgress] == investmentID)
            {
                foundAchievement = true;
                // tierProgress < TierCount keeps a finished achievement from completing again. The
                // quantity comes from the live investment table, indexed by investmentID.
                if(tierProgress < aInvestment.TierCount && GameValues.InvestmentsInfo.InvList[investmentID].CurrentQuantity >= aInvestment.Values[tierProgress])
                {
                    SetNewAchievementCompleted(BuyInvestmentIndices[i]);
                    achievementCompleted = true;
                }
            }
        }

        bool notCompleted = false;
        InGameAchievementIntList anInvestment;
        for (int i = 0; i < EveryInvestmentIndices.Count; i++)
        {
            anInvestment = (InGameAchievementIntList)_achievementList[EveryInvestmentIndices[i]];
            tierProgress = anInvestment.TierProgress;
            // Here notCompleted set to true means this achievement is not completed on this pass.
            // That is the case when every tier is already done or some investment is below the
            // current tier's quantity. Example: values 10, 25 at tier 0 complete only when every
            // investment has at least 10.
            notCompleted = tierProgress >= anInvestment.TierCount;
            for(int j = 0; j < GameValues.InvestmentsInfo.InvList.Count && !notCompleted; j++)
            {
                if(GameValues.InvestmentsInfo.InvList[j].CurrentQuantity < anInvestment.Values[tierProgress])
                {
                    notCompleted = true;
                }
            }
            if(!notCompleted)
            {
                SetNewAchievementCompleted(EveryInvestmentIndices[i]);
                achievementCompleted = true;
            }
        }

        // After any completion the whole check repeats, so one large jump in quantity can clear
        // several tiers. The repetition stops on the first pass that completes nothing.
        if(achievementCompleted)
        {
            InvestmentIncreased(investmentID);
        }
    }

    /// <summary>
    /// Completes offline-income achievements when every investment's offline income level has
    /// reached the current tier's value. Each completed tier is also reported to the store service
    /// under one fixed achievement key.
    /// </summary>
    public void InvestmentLevelUp()
    {
        bool achievementCompleted = false;
        bool notCompleted = false;
        int tierProgress = 0;
        InGameAchievementIntList offlineInvestment;
        for (int i = 0; i < InvestmentOfflineIndices.Count; i++)
        {
            offlineInvestment = (InGameAchievementIntList)_achievementList[InvestmentOfflineIndices[i]];
            tierProgress = offlineInvestment.TierProgress;
            notCompleted = tierProgress >= offlineInvestment.TierCount;
            for (int j = 0; j < GameValues.InvestmentsInfo.InvList.Count && !notCompleted; j++)
            {
                if (tierProgress < offlineInvestment.Values.Count && GameValues.InvestmentsInfo.InvList[j].CurrentOfflineIncomeLevel < offlineInvestment.Values[tierProgress])
                {
                    notCompleted = true;
                }
            }
            if (!notCompleted)
            {
                achievementCompleted = true;
                SetNewAchievementCompleted(InvestmentOfflineIndices[i]);
                OnlineStoreServicesServer.SINGLETON.UnlockAchievement(GameInfo.StoreService.AndroidIDs[GameInfo.StoreService.Elements.achievement_investor]);
            }
        }

        // A completion triggers another pass, so several tiers can be cleared by one level-up.
        if (achievementCompleted)
        {
            InvestmentLevelUp();
        }
    }

    /// <summary>
    /// Completes loss achievements once the lifetime loss count in the profile stats exceeds the
    /// current tier's value. The comparison is strict, so a value of 5 needs 6 losses.
    /// </summary>
    public void InvestmentLost()
    {
        bool achievementCompleted = false;
        int tierProgress = 0;
        InGameAchievementIntList lossAchievement;
        for (int i = 0; i < LoseInvestmentIndices.Count; i++)
        {
            lossAchievement = (InGameAchievementIntList)_achievementList[LoseInvestmentIndices[i]];
            tierProgress = lossAchievement.TierProgress;
            if (tierProgress < lossAchievement.TierCount && tierProgress < lossAchievement.Values.Count &&
                lossAchievement.Values[tierProgress] < ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.LostInvestmentCount)
            {
                achievementCompleted = true;
                SetNewAchievementCompleted(LoseInvestmentIndices[i]);
            }
        }

        if (achievementCompleted)
        {
            InvestmentLost();
        }
    }

    /// <summary>
    /// Checks three pick-level achievement kinds after the pick changes level. Float targets are
    /// compared with a 0.01 allowance, so a target of 2.0 is met by any current level of 1.99 or
    /// more.
    /// </summary>
    public void PickIncreasedLevel()
    {
        bool achievementCompleted = false;
        int tierProgress = 0;

        InGameAchievementUpgradePick upgradePickAchievement;
        for (int i = 0; i < UpgradePickIndices.Count; i++)
        {
            upgradePickAchievement = (InGameAchievementUpgradePick)_achievementList[UpgradePickIndices[i]];
            tierProgress = upgradePickAchievement.TierProgress;
            if (tierProgress < upgradePickAchievement.TierCount && tierProgress < upgradePickAchievement.PickTargetLevel.Count &&
                upgradePickAchievement.PickTargetLevel[tierProgress] - 0.01f <= LevelManager.SINGLETON.PickMiner.CurrentLevel)
            {
                achievementCompleted = true;
                SetNewAchievementCompleted(UpgradePickIndices[i]);
            }
        }

        InGameAchievementUpgradePickTapLimit upgradePickTapAchievement;
        for (int i = 0; i < UpgradePickTapLimitIndices.Count; i++)
        {
            upgradePickTapAchievement = (InGameAchievementUpgradePickTapLimit)_achievementList[UpgradePickTapLimitIndices[i]];
            tierProgress = upgradePickTapAchievement.TierProgress;
            // Tap-limit tiers need the pick target level and a tap count this game no higher than
            // the tier's limit. Example: target 3.0 with limit 500 completes at level 3.0 after
            // 420 taps, but not after 501.
            if (tierProgress < upgradePickTapAchievement.TierCount && tierProgress < upgradePickTapAchievement.PickTargetLevel.Count && tierProgress < upgradePickTapAchievement.TapLimitCount.Count &&
                upgradePickTapAchievement.PickTargetLevel[tierProgress] - 0.01f <= LevelManager.SINGLETON.PickMiner.CurrentLevel && StatsManager.SINGLETON.TapsThisGame <= (ulong)upgradePickTapAchievement.TapLimitCount[tierProgress])
            {
                achievementCompleted = true;
                SetNewAchievementCompleted(UpgradePickTapLimitIndices[i]);
                OnlineStoreServicesServer.SINGLETON.UnlockAchievement(GameInfo.StoreService.AndroidIDs[GameInfo.StoreService.Elements.achievement_make_it_rain]);
            }
        }
    
        InGameAchievementUpgradePickRoomLimit upgradePickRoomAchievement;
        for (int i = 0; i < UpgradePickRoomLimitIndices.Count; i++)
        {
            upgradePickRoomAchievement = (InGameAchievementUpgradePickRoomLimit)_achievementList[UpgradePickRoomLimitIndices[i]];
            tierProgress = upgradePickRoomAchievement.TierProgress;
            // Room-limit tiers complete only while the current tier's RoomExit flag is false.
            // RoomItemBought sets that flag when the tent reaches the tier's RoomLevel, and
            // GameReset clears it.
            if (tierProgress < upgradePickRoomAchievement.TierCount && tierProgress < upgradePickRoomAchievement.PickTargetLevel.Count && tierProgress < upgradePickRoomAchievement.RoomExit.Count &&
                !upgradePickRoomAchievement.RoomExit[tierProgress] && upgradePickRoomAchievement.PickTargetLevel[tierProgress] - 0.01f <= LevelManager.SINGLETON.PickMiner.CurrentLevel)
            {
                achievementCompleted = true;
                SetNewAchievementCompleted(UpgradePickRoomLimitIndices[i]);
                OnlineStoreServicesServer.SINGLETON.UnlockAchievement(GameInfo.StoreService.AndroidIDs[GameInfo.StoreService.Elements.achievement_dealer]);
            }
        }

        // One recursive pass covers all three kinds, so a single level-up can advance several
        // achievements and several tiers.
        if (achievementCompleted)
        {
            PickIncreasedLevel();
        }
    }

    /// <summary>
    /// Compares lifetime taps with the current tier's count. Example: Values 100, 500 with 600 taps
    /// at tier 0 completes tier 0, the repeat call completes tier 1, and a third pass completes
    /// nothing and returns.
    /// </summary>
    public void ScreenTapped()
    {
        bool achievementCompleted = false;
        int tierProgress = 0;

        InGameAchievementIntList tapCountAchievement;
        for (int i = 0; i < TapCountIndices.Count; i++)
        {
            tapCountAchievement = (InGameAchievementIntList)_achievementList[TapCountIndices[i]];
            tierProgress = tapCountAchievement.TierProgress;
            if (tierProgress < tapCountAchievement.TierCount && tierProgress < tapCountAchievement.Values.Count &&
                (ulong)tapCountAchievement.Values[tierProgress] <= StatsManager.SINGLETON.TapsGlobal)
            {
                achievementCompleted = true;
                SetNewAchievementCompleted(TapCountIndices[i]);
            }
        }

        if (achievementCompleted)
        {
            ScreenTapped();
        }
    }

    /// <summary>
    /// Only accumulates touches. Whether a tier completes is decided by TapSpeedCheckCoroutine when
    /// the current window ends.
    /// </summary>
    public void ScreenTappedSpeed(int touchCount, float time)
    {
        _tapFastTouchCount += touchCount;
    }

    /// <summary>
    /// Compares the current money with the current tier's Money target. After a tier completes, the
    /// store achievement is also unlocked when current money is at or above the threshold below.
    /// </summary>
    public void MoneyEarned()
    {
        bool achievementCompleted = false;
        int tierProgress = 0;

        InGameAchievementMoneyEarned moneyAchievement;
        for (int i = 0; i < MoneyEarnedIndices.Count; i++)
        {
            moneyAchievement = (InGameAchievementMoneyEarned)_achievementList[MoneyEarnedIndices[i]];
            tierProgress = moneyAchievement.TierProgress;
            if (tierProgress < moneyAchievement.TierCount && tierProgress < moneyAchievement.TargetMoney.Count &&
                moneyAchievement.TargetMoney[tierProgress] <= LevelManager.SINGLETON.CurrentMoney)
            {
                achievementCompleted = true;
                SetNewAchievementCompleted(MoneyEarnedIndices[i]);
                if (LevelManager.SINGLETON.CurrentMoney >= new Money(1.0f, 9)) // 1 Billion
                {
                    OnlineStoreServicesServer.SINGLETON.UnlockAchievement(GameInfo.StoreService.AndroidIDs[GameInfo.StoreService.Elements.achievement_broke_the_game]);
                }
            }
        }

        if (achievementCompleted)
        {
            MoneyEarned();
        }
    }

    /// <summary>
    /// Compares the profile's premium earned total with the current tier's value, and repeats after
    /// completions like the other counters.
    /// </summary>
    public void PremiumEarned()
    {
        bool achievementCompleted = false;
        int tierProgress = 0;

        InGameAchievementIntList premiumAchievement;
        for (int i = 0; i < PremiumEarnedIndices.Count; i++)
        {
            premiumAchievement = (InGameAchievementIntList)_achievementList[PremiumEarnedIndices[i]];
            tierProgress = premiumAchievement.TierProgress;
            if (tierProgress < premiumAchievement.TierCount && tierProgress < premiumAchievement.Values.Count &&
                premiumAchievement.Values[tierProgress] <= ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.PremiumEarned)
            {
                achievementCompleted = true;
                SetNewAchievementCompleted(PremiumEarnedIndices[i]);
            }
        }

        if (achievementCompleted)
        {
            PremiumEarned();
        }
    }

    /// <summary>
    /// Uses the same tier check as the premium counter, against the boxes opened count from
    /// StatsManager.
    /// </summary>
    public void BoxOpened()
    {
        bool achievementCompleted = false;
        int tierProgress = 0;

        InGameAchievementIntList boxAchievement;
        for (int i = 0; i < BoxOpenedIndices.Count; i++)
        {
            boxAchievement = (InGameAchievementIntList)_achievementList[BoxOpenedIndices[i]];
            tierProgress = boxAchievement.TierProgress;
            if (tierProgress < boxAchievement.TierCount && tierProgress < boxAchievement.Values.Count &&
                boxAchievement.Values[tierProgress] <= StatsManager.SINGLETON.BoxesOpened)
            {
                achievementCompleted = true;
                SetNewAchievementCompleted(BoxOpenedIndices[i]);
            }
        }

        if (achievementCompleted)
        {
            BoxOpened();
        }
    }

    public void RoomItemBought(Constants.RoomInfo.RoomElementIndices elementID, int itemNewLevel)
    {
        // Only tent purchases below level 4 are handled. Other room elements, and tent levels of 4
        // or more, return without any change.
        if(elementID == Constants.RoomInfo.RoomElementIndices.Tent && itemNewLevel < 4)
        {
            bool achievementCompleted = false;
            int tierProgress = 0;

            // Marks the current room-limit tier as exited once the tent reaches that tier's
            // RoomLevel. This blocks PickIncreasedLevel from completing the tier until GameReset
            // clears the flag. Nothing is completed in this loop.
            InGameAchievementUpgradePickRoomLimit roomUpgradePickAchievement;
            for (int i = 0; i < UpgradePickRoomLimitIndices.Count; i++)
            {
                roomUpgradePickAchievement = (InGameAchievementUpgradePickRoomLimit)_achievementList[UpgradePickRoomLimitIndices[i]];
                tierProgress = roomUpgradePickAchievement.TierProgress;
                if (tierProgress < roomUpgradePickAchievement.TierCount && tierProgress < roomUpgradePickAchievement.RoomLevel.Count && tierProgress < roomUpgradePickAchievement.RoomExit.Count &&
                    roomUpgradePickAchievement.RoomLevel[tierProgress] <= itemNewLevel)
                {
                    roomUpgradePickAchievement.RoomExit[tierProgress] = true;
                }
            }

            InGameAchievementIntList noInvestment;
            for (int i = 0; i < RoomNoInvestmentIndices.Count; i++)
            {
                noInvestment = (InGameAchievementIntList)_achievementList[RoomNoInvestmentIndices[i]];
                tierProgress = noInvestment.TierProgress;
                // Room-no-investment tiers complete when the tent reaches the tier's value while
                // at most one investment unit is owned in total. Example: value 2 completes on
                // buying tent level 2 with a total quantity of 0 or 1.
                if (tierProgress < noInvestment.TierCount && tierProgress < noInvestment.Values.Count &&
                    noInvestment.Values[tierProgress] <= itemNewLevel && InvestmentsManager.SINGLETON.TotalInvestmentQuantity <= 1)
                {
                    achievementCompleted = true;
                    SetNewAchievementCompleted(RoomNoInvestmentIndices[i]);
                    OnlineStoreServicesServer.SINGLETON.UnlockAchievement(GameInfo.StoreService.AndroidIDs[GameInfo.StoreService.Elements.achievement_youd_tap_that]);
                }
            }

            // The repeat call passes the same element and level. Setting the exit flags again
            // changes nothing, so only further no-investment tiers can advance.
            if (achievementCompleted)
            {
                RoomItemBought(elementID, itemNewLevel);
            }
        }
    }

    /// <summary>
    /// Runs after a game reset. Reset tiers need the profile's reset count and a pick level within
    /// 0.1 of the target; for example, target 3.0 is met at 2.9. Each achievement advances at most
    /// one tier per call because this method does not call itself again.
    /// </summary>
    public void GameReset()
    {
        int tierProgress = 0;

        InGameAchievementGameReset gameResetAchievement;
        for (int i = 0; i < GameResetIndices.Count; i++)
        {
            gameResetAchievement = (InGameAchievementGameReset)_achievementList[GameResetIndices[i]];
            tierProgress = gameResetAchievement.TierProgress;

            if (tierProgress < gameResetAchievement.TierCount && tierProgress < gameResetAchievement.GameResetCount.Count && tierProgress < gameResetAchievement.PickTargetLevel.Count &&
                gameResetAchievement.GameResetCount[tierProgress] <= ProfileServer.SINGLETON.GameProgressInfo.ResetGameCount &&
                gameResetAchievement.PickTargetLevel[tierProgress] - 0.1f <= LevelManager.SINGLETON.PickMiner.CurrentLevel)
            {
                SetNewAchievementCompleted(GameResetIndices[i]);
            }
        }

        InGameAchievementUpgradePickRoomLimit upgradePickRoomAchievement;
        for (int i = 0; i < UpgradePickRoomLimitIndices.Count; i++)
        {
            upgradePickRoomAchievement = (InGameAchievementUpgradePickRoomLimit)_achievementList[UpgradePickRoomLimitIndices[i]];
            tierProgress = upgradePickRoomAchievement.TierProgress;
            // The current tier's flag is cleared, so a new run can earn it; a finished achievement
            // has no flag left to clear.
            if (tierProgress < upgradePickRoomAchievement.RoomExit.Count)
            {
                ((InGameAchievementUpgradePickRoomLimit)_achievementList[UpgradePickRoomLimitIndices[i]]).RoomExit[tierProgress] = false;
            }
        }
    }

    /// <summary>
    /// Builds the text for achievement ID by filling the translated description template with the
    /// target of the tier shown to the player.
    /// </summary>
    public string GetAchievementDescription(int ID)
    {
        string description = I2.Loc.LocalizationManager.GetTermTranslation(string.Format(DescriptionTerm, ID + 1));

        switch (_achievementList[ID].Type)
        {
            case Constants.AchievementInfo.InGameAchievementType.InvestmentOfflineIncome:
            case Constants.AchievementInfo.InGameAchievementType.EveryInvestment:
            case Constants.AchievementInfo.InGameAchievementType.LoseInvestment:
            case Constants.AchievementInfo.InGameAchievementType.BoxOpened:
            case Constants.AchievementInfo.InGameAchievementType.PremiumEarned:
            case Constants.AchievementInfo.InGameAchievementType.TapCount:
                // From the last tier onward the last target is shown, which also keeps a finished
                // achievement's index in range. Example: with TierCount 3, progress 1 shows
                // Values[1], while progress 2 or 3 shows Values[2].
                if (_achievementList[ID].TierProgress >= _achievementList[ID].TierCount - 1)
                {
                    description = string.Format(description, ((InGameAchievementIntList)_achievementList[ID]).Values[_achievementList[ID].TierCount - 1]);
                }
                else
                {
                    description = string.Format(description, ((InGameAchievementIntList)_achievementList[ID]).Values[_achievementList[ID].TierProgress]);
                }
                break;
            case Constants.AchievementInfo.InGameAchievementType.RoomNoInvestment:
                if (_achievementList[ID].TierProgress >= _achievementList[ID].TierCount - 1)
                {
                    // The displayed number is one more than the stored value, so a value of 2 is
                    // shown as 3.
                    description = string.Format(description, ((InGameAchievementIntList)_achievementList[ID]).Values[_achievementList[ID].TierCount - 1] + 1);
                }
                else
                {
                    description = string.Format(description, ((InGameAchievementIntList)_achievementList[ID]).Values[_achievementList[ID].TierProgress] + 1);
                }
                break;
            case Constants.AchievementInfo.InGameAchievementType.GameReset:
                if (_achievementList[ID].TierProgress >= _achievementList[ID].TierCount - 1)
                {
                    description = string.Format(description, ((InGameAchievementGameReset)_achievementList[ID]).GameResetCount[_achievementList[ID].TierCount - 1]);
                }
                else
                {
                    description = string.Format(description, ((InGameAchievementGameReset)_achievementList[ID]).GameResetCount[_achievementList[ID].TierProgress]);
                }
                break;
            case Constants.AchievementInfo.InGameAchievementType.MoneyEarned:
                if (_achievementList[ID].TierProgress >= _achievementList[ID].TierCount - 1)
                {
                    description = string.Format(description, ((InGameAchievementMoneyEarned)_achievementList[ID]).TargetMoney[_achievementList[ID].TierCount - 1]);
                }
                else
                {
                    description = string.Format(description, ((InGameAchievementMoneyEarned)_achievementList[ID]).TargetMoney[_achievementList[ID].TierProgress]);
                }
                break;
            case Constants.AchievementInfo.InGameAchievementType.TapSpeed:
                if (_achievementList[ID].TierProgress >= _achievementList[ID].TierCount - 1)
                {
                    // The template takes two placeholders: the required tap count first, then the
                    // window length in seconds.
                    description = string.Format(description, ((InGameAchievementTapSpeed)_achievementList[ID]).TapCount[_achievementList[ID].TierCount - 1],
                        ((InGameAchievementTapSpeed)_achievementList[ID]).Seconds[_achievementList[ID].TierCount - 1]);
                }
                else
                {
                    description = string.Format(description, ((InGameAchievementTapSpeed)_achievementList[ID]).TapCount[_achievementList[ID].TierProgress],
                        ((InGameAchievementTapSpeed)_achievementList[ID]).Seconds[_achievementList[ID].TierProgress]);
                }
                break;
            case Constants.AchievementInfo.InGameAchievementType.UpgradePick:
                if (_achievementList[ID].TierProgress >= _achievementList[ID].TierCount - 1)
                {
                    // Pick levels are shown with one decimal after a "v", so a target of 2 is
                    // displayed as v2.0.
                    description = string.Format(description, "v" + ((InGameAchievementUpgradePick)_achievementList[ID]).PickTargetLevel[_achievementList[ID].TierCount - 1].ToString("F1"));
                }
                else
                {
                    description = string.Format(description, "v" + ((InGameAchievementUpgradePick)_achievementList[ID]).PickTargetLevel[_achievementList[ID].TierProgress].ToString("F1"));
                }
                break;
            case Constants.AchievementInfo.InGameAchievementType.UpgradePickTapLimit:
                if (_achievementList[ID].TierProgress >= _achievementList[ID].TierCount - 1)
                {
                    description = string.Format(description, ((InGameAchievementUpgradePickTapLimit)_achievementList[ID]).TapLimitCount[_achievementList[ID].TierCount - 1]);
                }
                else
                {
                    description = string.Format(description, ((InGameAchievementUpgradePickTapLimit)_achievementList[ID]).TapLimitCount[_achievementList[ID].TierProgress]);
                }
                break;
            case Constants.AchievementInfo.InGameAchievementType.BuyInvestment:
                if (_achievementList[ID].TierProgress >= _achievementList[ID].TierCount - 1)
                {
                    description = string.Format(description, ((InGameAchievementInvestments)_achievementList[ID]).Values[_achievementList[ID].TierCount - 1]);
                }
                else
                {
                    description = string.Format(description, ((InGameAchievementInvestments)_achievementList[ID]).Values[_achievementList[ID].TierProgress]);
                }
                break;
        }

        return description;
    }

    /// <summary>
    /// Adds each entry of Constants.AchievementInfo.AchievementList in order and files its position
    /// under its type. Only _achievementList is cleared first; the index lists are appended to, and
    /// Awake is the only caller.
    /// </summary>
    private void InitializeTable()
    {
        _achievementList.Clear();

        for (int i = 0; i < Constants.AchievementInfo.AchievementList.Count; i++)
        {
            _achievementList.Add(Constants.AchievementInfo.AchievementList[i]);

            // A type with no case here gets no index list, and no event method ever checks it.
            switch (_achievementList[i].Type)
            {
                case Constants.AchievementInfo.InGameAchievementType.BuyInvestment:
                    BuyInvestmentIndices.Add(i);
                    break;
                case Constants.AchievementInfo.InGameAchievementType.BoxOpened:
                    BoxOpenedIndices.Add(i);
                    break;
                case Constants.AchievementInfo.InGameAchievementType.EveryInvestment:
                    EveryInvestmentIndices.Add(i);
                    break;
                case Constants.AchievementInfo.InGameAchievementType.GameReset:
                    GameResetIndices.Add(i);
                    break;
                case Constants.AchievementInfo.InGameAchievementType.InvestmentOfflineIncome:
                    InvestmentOfflineIndices.Add(i);
                    break;
                case Constants.AchievementInfo.InGameAchievementType.LoseInvestment:
                    LoseInvestmentIndices.Add(i);
                    break;
                case Constants.AchievementInfo.InGameAchievementType.MoneyEarned:
                    MoneyEarnedIndices.Add(i);
                    break;
                case Constants.AchievementInfo.InGameAchievementType.PremiumEarned:
                    PremiumEarnedIndices.Add(i);
                    break;
                case Constants.AchievementInfo.InGameAchievementType.RoomNoInvestment:
                    RoomNoInvestmentIndices.Add(i);
                    break;
                case Constants.AchievementInfo.InGameAchievementType.TapCount:
                    TapCountIndices.Add(i);
                    break;
                case Constants.AchievementInfo.InGameAchievementType.TapSpeed:
                    TapSpeedIndices.Add(i);
                    break;
                case Constants.AchievementInfo.InGameAchievementType.UpgradePick:
                    UpgradePickIndices.Add(i);
                    break;
                case Constants.AchievementInfo.InGameAchievementType.UpgradePickRoomLimit:
                    UpgradePickRoomLimitIndices.Add(i);
                    break;
                case Constants.AchievementInfo.InGameAchievementType.UpgradePickTapLimit:
                    UpgradePickTapLimitIndices.Add(i);
                    break;
            }
        }
    }

    /// <summary>
    /// Checks tap speed in back-to-back windows. Each window lasts as long as the first tap-speed
    /// achievement's first-tier Seconds value, fixed when the coroutine starts. At least one
    /// TapSpeed entry must exist.
    /// </summary>
    private IEnumerator TapSpeedCheckCoroutine()
    {
        float secondsToWait = ((InGameAchievementTapSpeed)_achievementList[TapSpeedIndices[0]]).Seconds[0];
        int currentTier = 0;

        while (true)
        {
            yield return new WaitForSeconds(secondsToWait);

            // Tiers are compared only after windows that saw touches, and each achievement
            // advances at most one tier per window. Example: TapCount 20 with 8-second windows
            // completes once 20 or more touches arrive within one window.
            if (_tapFastTouchCount > 0)
            {
                for (int i = 0; i < TapSpeedIndices.Count; i++)
                {
                    InGameAchievementTapSpeed aTapSpeed = (InGameAchievementTapSpeed)_achievementList[TapSpeedIndices[i]];
                    currentTier = aTapSpeed.TierProgress;
                    if (currentTier < aTapSpeed.TierCount && currentTier < aTapSpeed.TapCount.Count && currentTier < aTapSpeed.Seconds.Count &&
                        _tapFastTouchCount >= aTapSpeed.TapCount[currentTier])
                    {
                        SetNewAchievementCompleted(TapSpeedIndices[i]);
                        OnlineStoreServicesServer.SINGLETON.UnlockAchievement(GameInfo.StoreService.AndroidIDs[GameInfo.StoreService.Elements.achievement_tap_really_fast]);
                    }
                }
                // The count resets only after a window with touches. After an empty window it is
                // already zero.
                _tapFastTouchCount = 0;
            }
        }
    }

    /// <summary>
    /// Empties and releases the index lists. Event methods must not be called on this instance
    /// afterwards, because they would index the released lists.
    /// </summary>
    private void OnDestroy()
    {
        BuyInvestmentIndices.Clear();
        InvestmentOfflineIndices.Clear();
        EveryInvestmentIndices.Clear();
        LoseInvestmentIndices.Clear();
        BoxOpenedIndices.Clear();
        PremiumEarnedIndices.Clear();
        TapCountIndices.Clear();
        MoneyEarnedIndices.Clear();
        TapSpeedIndices.Clear();
        UpgradePickIndices.Clear();
        UpgradePickTapLimitIndices.Clear();
        UpgradePickRoomLimitIndices.Clear();
        GameResetIndices.Clear();
        RoomNoInvestmentIndices.Clear();

        BuyInvestmentIndices = null;
        InvestmentOfflineIndices = null;
        EveryInvestmentIndices = null;
        LoseInvestmentIndices = null;
        BoxOpenedIndices = null;
        PremiumEarnedIndices = null;
        TapCountIndices = null;
        MoneyEarnedIndices = null;
        TapSpeedIndices = null;
        UpgradePickIndices = null;
        UpgradePickTapLimitIndices = null;
        UpgradePickRoomLimitIndices = null;
        GameResetIndices = null;
        RoomNoInvestmentIndices = null;
    }
 }
