using System;
using System.Collections.Generic;

/// <summary>
/// The saved player profile that ProfileServer reads and writes as XML: public fields and
/// parameterless constructors only. Lists start empty here, because XmlSerializer adds the saved
/// items to a list it finds already made; a new game's list contents come from NewGame.
/// </summary>
public class GameProgressInfo
{
    public bool GameSaved;
    public float PlayerMoneyQuantity;
    public int PlayerMoneyLevel;
    public int PremiumCoinsQuantity;
    public bool ShouldRecollectOfflineIncome;
    public bool RecolectedOfflineIncome = true;
    public int OfflineIncomeLevel;
    public float OfflineIncomeQuantity;
    public float CoinBonus;
    public float MoneyDoubleMultiplier = 1f;
    public int PremiumDoubleMultiplier = 1;
    public bool HoldBonus;
    public int HoldBonusMultiplier = 1;
    public bool TurboMiner;
    public float TurboMineMultiplier = 1f;
    public bool SpecialDelivery;
    public int BoxesDelivered;
    public int BoxesToDeliver;
    public int ResetGameCount;
    public bool MusicOn = true;
    public bool SfxOn = true;
    public bool NotificationsOn = true;
    public bool FacebookVisited;
    public bool TwitterVisited;

    public AvatarUserSettings AvatarUserSettings = new AvatarUserSettings();
    public DailyRewardSettings DailyRewardSettings = new DailyRewardSettings();
    public CasinoUserSettings CasinoUserSettings = new CasinoUserSettings();
    public UnboxedPremiumUserSettings UnboxedPremiumUserSettings = new UnboxedPremiumUserSettings();
    public PickMinerUserSettings PickMinerUserSettings = new PickMinerUserSettings();
    public InvestmentsSettings InvestmentsSettings = new InvestmentsSettings();
    public PowerUpUserSettings PowerUpUserSettings = new PowerUpUserSettings();
    public TaskUserSettings TaskUserSettings = new TaskUserSettings();
    public StatsUserSettings StatsUserSettings = new StatsUserSettings();
    public InGameAchievementUserSettings InGameAchievementUserSettings = new InGameAchievementUserSettings();
    public RoomSettings RoomSettings = new RoomSettings();

    /// <summary>
    /// The profile of a player who has never saved: tutorial not done, sound on, pick at level 1, no
    /// investments, one power-up per PowerUpManager template, no achievement tier reached.
    /// </summary>
    public static GameProgressInfo NewGame()
    {
        GameProgressInfo info = new GameProgressInfo();
        info.PowerUpUserSettings.CurrentPowerUpList.AddRange(new PowerUpBase[] {
            new PowerUpDecreaseInvestments(), new PowerUpDecreaseMoney(), new PowerUpIncreaseInvestments(), new PowerUpMoneyBlast(),
            new PowerUpTapMultiplier(), new PowerUpLoseInvestment(), new PowerUpEarnPremiumCoin(), new PowerUpEarnUnboxedPremiumCoin(),
            new PowerUpMoneyBlastMini(), new PowerUpAutoTap(), new PowerUpSpecialDelivery() });
        // Same layout as InGameAchievementManager.SaveSettings: one tier per achievement, one exit
        // flag per room-limit flag.
        foreach (InGameAchievementBase achievement in Constants.AchievementInfo.AchievementList)
        {
            info.InGameAchievementUserSettings.TierCompletionList.Add(0);
            InGameAchievementUpgradePickRoomLimit roomLimit = achievement as InGameAchievementUpgradePickRoomLimit;
            for (int i = 0; roomLimit != null && i < roomLimit.RoomExit.Count; i++)
            {
                info.InGameAchievementUserSettings.UpgradePickRoomLimitExited.Add(false);
            }
        }
        info.InGameAchievementUserSettings.ResetTierViewedList();
        return info;
    }
}

public class AvatarUserSettings
{
    public string Name = string.Empty;
    public Constants.AvatarInfo.AvatarGender Gender;
    // One value per Constants.AvatarInfo.AvatarSettingsIndexes slot, kept by the avatar elements.
    public List<int> ElementSettings = new List<int>();
}

public class DailyRewardSettings
{
    public int NumReward;
    // MinValue: never claimed.
    public DateTime LastTimeDailyReward = DateTime.MinValue;
}

public class CasinoUserSettings
{
    public DateTime LastFreeSpinDate = DateTime.MinValue;
}

public class UnboxedPremiumUserSettings
{
    public DateTime LastUnboxedDate = DateTime.MinValue;
    public int UnboxedCoins;
}

/// <summary>
/// Pick values stored as Money parts (value, level); a new game starts at level 1.
/// </summary>
public class PickMinerUserSettings
{
    public float CurrentIncreaseMoneyValue = GameValues.CountingMachineInfo.IncrementPerLevel[0].NumericValue;
    public int CurrentIncreaseMoneyLevel = GameValues.CountingMachineInfo.IncrementPerLevel[0].CurrentLevel;
    public int CurrentLevel = 1;
    public float CurrentNextLevelPriceMoneyValue = GameValues.CountingMachineInfo.PricePerLevel[0].NumericValue;
    public int CurrentNextLevelPriceMoneyLevel = GameValues.CountingMachineInfo.PricePerLevel[0].CurrentLevel;
}

/// <summary>
/// One entry per GameValues.InvestmentsInfo.InvList item (arrays are replaced, not added to, when
/// read back).
/// </summary>
public class InvestmentsSettings
{
    public DateTime LastDate = DateTime.MinValue;
    public int[] InvestmentsInfo = new int[GameValues.InvestmentsInfo.InvList.Count];
    public int[] InvestmentsLevel = new int[GameValues.InvestmentsInfo.InvList.Count];
    public DateTime[] InvestmentsDate = new DateTime[GameValues.InvestmentsInfo.InvList.Count];
}

public class PowerUpUserSettings
{
    // In PowerUpManager template order (PowerUpTypes - 1).
    public List<PowerUpBase> CurrentPowerUpList = new List<PowerUpBase>();
}

public class TaskUserSettings
{
    public int CurrentTaskType;    // Constants.TaskInfo.TaskType; None asks for a new task
    public int TargetNumber;
    public int RemainingNumber;
    public float PickLevelTarget;
    public float TargetMoneyValue;
    public int TargetMoneyLevel;
    public float RemainingMoneyValue;
    public int RemainingMoneyLevel;
    public int InvestmentID;
    public bool IsTaskCompleted;
    public int RewardType;         // Constants.GameplayInfo.PowerUpTypes
    public int RewardValue;
}

public class StatsUserSettings
{
    public int UnboxedPremium;
    public ulong TapsThisGame;
    public ulong TapsGlobal;
    public int BoxesOpened;
    public int TasksCompleted;
    public int GameOpenTimeDays;
    public int GameOpenTimeHours;
    public int GameOpenTimeMinutes;
    public int GameOpenTimeSeconds;
    public int LostInvestmentCount;
    public int PremiumEarned;
}

public class InGameAchievementUserSettings
{
    public List<int> TierCompletionList = new List<int>();
    public List<int> TierViewedList = new List<int>();
    public List<int> ViewedList = new List<int>();
    public List<bool> UpgradePickRoomLimitExited = new List<bool>();

    /// <summary>
    /// No tier viewed, one entry per achievement.
    /// </summary>
    public void ResetTierViewedList()
    {
        TierViewedList.Clear();
        for (int i = 0; i < Constants.AchievementInfo.AchievementList.Count; i++)
        {
            TierViewedList.Add(0);
        }
    }
}

/// <summary>
/// RoomController's state: level and shown flag per room element, owned buyable items.
/// </summary>
public class RoomSettings
{
    public List<int> ElementLevels = new List<int>();
    public List<bool> ElementsShown = new List<bool>();
    public List<bool> ElementsBought = new List<bool>();
    public List<bool> ElementsBoughtWithPremium = new List<bool>();
}
