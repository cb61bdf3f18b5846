/*
 * Runs one task at a time. SetNewTask picks a reward by weighted random choice and a task type at
 * random, then sets a goal that grows with the pick level. Gameplay reports progress through
 * InvestmentIncreased, MoneyAdded, ScreenTapped, PickIncreasedLevel and BoxOpened. Each ignores
 * the call when the task is already done or of another type, and calls TaskComplete once the goal
 * is met. TaskComplete shows a localized popup and notifies the HUD, leaderboard and sound player,
 * and ActivateReward applies the stored reward. Other code reaches the instance through SINGLETON,
 * and SaveSettings and LoadSettings persist its state in the profile.
 */
using UnityEngine;
using I2.Loc;
public class TaskManager:MonoBehaviour
{
    #region PUBLIC VARS
    public string PremiumUnboxedTerm;
    /// <summary>
    /// TaskComplete looks up this key and the next four and uses each translation as a format
    /// string. The investment text gets the target count as {0} and the investment title as {1};
    /// the others get their target as {0}.
    /// </summary>
    public string MoneyGatheringTerm;
    public string TapCountTerm;
    public string PickUpgradeTerm;
    public string BoxOpenedTerm;
    public string InvestmentQuantityTerm;

    /// <summary>
    /// For each range, x is the low end and y the high end. SetNewTask blends most of them by pick
    /// level / 75, but MinMaxPickLevels bounds a random level gain.
    /// </summary>
    public Vector2 MinMaxInvestmentQuantity = Vector2.zero;    
    public Vector2 MinMaxPremiumUnboxed = Vector2.zero;
    public Vector2 MinMaxIncreaseMoneyPercentage = Vector2.zero;
    public Vector2 MinMaxTap = Vector2.zero;
    public Vector2 MinMaxPickLevels = Vector2.zero;
    public Vector2 MinMaxBoxOpened = Vector2.zero;
    #endregion

    #region PRIVATE VARS
    /// <summary>
    /// Set by the first instance's Awake; any later instance destroys its GameObject.
    /// </summary>
    private static TaskManager _instance = null;       
    private Constants.TaskInfo.TaskType _currentTaskType;    
    /// <summary>
    /// Kept so that SetNewTask never repeats the task type just used.
    /// </summary>
    private Constants.TaskInfo.TaskType _previousTaskType;    
    private int _targetNumber;
    private int _remainingNumber;
    private float _pickLevelTarget;
    /// <summary>
    /// Set only for MoneyGathering tasks or from a save; otherwise both stay at zero.
    /// </summary>
    private Money _targetMoney = (Money)0.0f;
    private Money _remainingMoney = (Money)0.0f;
    private int _investmentID;
    private bool _isTaskCompleted;
    private Constants.GameplayInfo.PowerUpTypes _rewardType;
    private int _rewardValue;

    private string _currentRewardTranslationTerm;
    private string _currentRewardSpriteName;
    /// <summary>
    /// Total of all task weights (1 / InverseOdds), summed in Awake; it is the upper bound of the
    /// random cursor in SetNewTask.
    /// </summary>
    private float _maximumOddNumber;
    /// <summary>
    /// Copied from the chosen task entry and passed to PowerUpManager.ActivateEffect along with the
    /// reward.
    /// </summary>
    private bool _rewardCancelIncrease;
    private bool _rewardCountForTask;
    #endregion

    #region SINGLETON PATTERN VARS
    public static TaskManager SINGLETON
    {
        get
        {
            return _instance;
        }        
    }


    #endregion

    #region GET AND SET
    public Constants.TaskInfo.TaskType CurrentTaskType
    {
        get
        {
            return _currentTaskType;
        }
    }


    public int TargetNumber
    {
        get
        {
            return _targetNumber;
        }
    }

    public int RemainingNumber
    {
        get
        {
            return _remainingNumber;
        }
    }

    public float PickLevelTarget
    {
        get
        {
            return _pickLevelTarget;
        }
    }

    /// <summary>
    /// Computed from the pick's current level each time it is read, so it shrinks as the pick is
    /// upgraded and goes negative past the target.
    /// </summary>
    public float RemainingPickLevel
    {
        get
        {
            return _pickLevelTarget - LevelManager.SINGLETON.PickMiner.CurrentLevel;
        }
    }

    public Money TargetMoney
    {
        get
        {
            return _targetMoney;
        }
    }

    public Money RemainingMoney
    {
        get
        {
            return _remainingMoney;
        }
    }

    public bool IsTaskCompleted
    {
        get
        {
            return _isTaskCompleted;
        }
    }

    public Constants.GameplayInfo.PowerUpTypes RewardType
    {
        get
        {
            return _rewardType;
        }
    }

    public int RewardValue
    {
        get
        {
            return _rewardValue;
        }
    }

    public string CurrentRewardTranslationTerm
    {
        get
        {
            return _currentRewardTranslationTerm;
        }
    }

    public int InvestmentID
    {
        get
        {
            return _investmentID;
        }
    }

    public string CurrentRewardSpriteName
    {
        get
        {
            return _currentRewardSpriteName;
        }
    }
    #endregion

    #region BASE METHODS

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;                        
        }
        else
        {           
            Destroy(this.gameObject);
        }

        // Adds up the weight of each entry so that SetNewTask can draw a cursor between zero and
        // the total.
        for (int i = 0; i < GameValues.RewardsInfo.Tasks.Count; i++)
        {
            _maximumOddNumber += 1 / GameValues.RewardsInfo.Tasks[i].InverseOdds;
        }
    }

    #endregion

    #region PUBLIC METHODS
    public void SetNewTask()
    {
        int taskListIndex = 0;
        // Roulette selection: the first entry whose running weight total exceeds the cursor wins.
        // With weights 0.5, 0.25 and 0.25, a cursor of 0.6 passes 0.5 and falls below 0.75,
        // picking index 1. If the cursor equals the total, which float Random.Range can return, no
        // entry matches and index 0 stays.
        float tasksWheelCursor = Random.Range(0, _maximumOddNumber);
        bool tasksCalcCompleted = false;
        float cumulativeOdds = 0;
        for (int i = 0; i < GameValues.RewardsInfo.Tasks.Count && !tasksCalcCompleted; i++)
        {
            cumulativeOdds += 1 / GameValues.RewardsInfo.Tasks[i].InverseOdds;
            if (tasksWheelCursor < cumulativeOdds)
            {
                taskListIndex = i;
                tasksCalcCompleted = true;
            }
        }

        _rewardType = GameValues.RewardsInfo.Tasks[taskListIndex].PowerUpType;
        // Casting ModifierValue to int drops any fraction.
        _rewardValue = (int)GameValues.RewardsInfo.Tasks[taskListIndex].ModifierValue;
        _currentRewardTranslationTerm = GameValues.RewardsInfo.Tasks[taskListIndex].EffectDescriptionTerm;
        _currentRewardSpriteName = GameValues.RewardsInfo.Tasks[taskListIndex].SpriteName;
        _rewardCancelIncrease = GameValues.RewardsInfo.Tasks[taskListIndex].CancelBonus;
        _rewardCountForTask = GameValues.RewardsInfo.Tasks[taskListIndex].CountForTask;

        // Random.Range with ints excludes its maximum, so this draws from 1 to the enum's member
        // count minus 1 and never the value 0.
        _currentTaskType = (Constants.TaskInfo.TaskType)Random.Range(1, System.Enum.GetValues(typeof(Constants.TaskInfo.TaskType)).Length);

        bool investmentsFinished = false;
        bool levelsFinished = false;
        int lastInvestment = InvestmentsManager.SINGLETON.LastInnvestmentID;
        // Investment tasks need a next investment (LastInnvestmentID + 1 must be within the list).
        // Upgrade tasks are ruled out once the current level plus the largest gain reaches 75.
        investmentsFinished = (lastInvestment + 1) >= GameValues.InvestmentsInfo.InvList.Count; //No more investments to buy, this task is not possible anymore
        levelsFinished = (LevelManager.SINGLETON.PickMiner.CurrentLevel + MinMaxPickLevels.y) >= 75.0f; //Not possible to have the next max level
        // Redraws until the type is possible and differs from the previous one.
        while ((investmentsFinished && _currentTaskType == Constants.TaskInfo.TaskType.InvestmentQuantity)
            || (levelsFinished && _currentTaskType == Constants.TaskInfo.TaskType.PickUpgrade)
            || (_currentTaskType == _previousTaskType))
        {
            _currentTaskType = (Constants.TaskInfo.TaskType)Random.Range(1, System.Enum.GetValues(typeof(Constants.TaskInfo.TaskType)).Length);
        }
       
        switch (_currentTaskType)
        {
            
            case Constants.TaskInfo.TaskType.InvestmentQuantity:
                _investmentID = InvestmentsManager.SINGLETON.LastInnvestmentID + 1;
                // The blend factor is pick level / 75.0 in float, and Mathf.Lerp clamps it to [0,
                // 1]. At level 30 the factor is 0.4, so a range of (100, 500) gives 100 + 0.4 ×
                // 400 = 260, and the int cast drops any fraction.
                _targetNumber = (int)Mathf.Lerp(MinMaxInvestmentQuantity.x, MinMaxInvestmentQuantity.y, LevelManager.SINGLETON.PickMiner.CurrentLevel/75.0f); //Data is changed to befit the upgrade level of the user                
                _remainingNumber = _targetNumber;                
                break;
            case Constants.TaskInfo.TaskType.MoneyGathering:
                // A zero base total is replaced by 1 so that the target is never zero. The base is
                // then scaled by the blended factor through Money × float, so 2 m × 0.5 gives 1 m.
                _targetMoney = (InvestmentsManager.SINGLETON.BaseTotalAmount == (Money) 0.0f ? (Money) 1.0f : InvestmentsManager.SINGLETON.BaseTotalAmount) * Mathf.Lerp(MinMaxIncreaseMoneyPercentage.x, MinMaxIncreaseMoneyPercentage.y, LevelManager.SINGLETON.PickMiner.CurrentLevel/75.0f);
                _remainingMoney = _targetMoney;                
                break;
            case Constants.TaskInfo.TaskType.TapCount:
                _targetNumber = (int)Mathf.Lerp(MinMaxTap.x, MinMaxTap.y, LevelManager.SINGLETON.PickMiner.CurrentLevel/75.0f);                
                _remainingNumber = _targetNumber;
                break;
            case Constants.TaskInfo.TaskType.PickUpgrade:               
                // The random float is truncated before it is added, so level 10 with a draw of 3.7
                // gives a target of 13.
                _pickLevelTarget = (LevelManager.SINGLETON.PickMiner.CurrentLevel + ((int)Random.Range(MinMaxPickLevels.x, MinMaxPickLevels.y)));
                break; 
            case Constants.TaskInfo.TaskType.BoxOpened:
                _targetNumber = (int)Mathf.Lerp(MinMaxBoxOpened.x, MinMaxBoxOpened.y, LevelManager.SINGLETON.PickMiner.CurrentLevel/75.0f);                
                _remainingNumber = _targetNumber;
                break;
        }

        // Stored for the no-repeat rule in the next draw.
        _previousTaskType = _currentTaskType;
        _isTaskCompleted = false;        

        HUDManager.SINGLETON.UpdateTaskInGameLabel();
        HUDManager.SINGLETON.UpdateTasksWindow();
    }

    /// <summary>
    /// Zeroes both counters so that the HUD shows nothing left, adds one to the stats count, then
    /// shows the popup for the current type.
    /// </summary>
    public void TaskComplete()
    {       
        _isTaskCompleted = true;
        _remainingNumber = 0;
        _remainingMoney = (Money) 0.0f;
        StatsManager.SINGLETON.TasksCompleted += 1;

        switch (_currentTaskType)
        {
            case Constants.TaskInfo.TaskType.InvestmentQuantity:
                // The investment title key is InvestmentTitleTerm formatted with _investmentID +
                // 1.
                HUDManager.SINGLETON.ShowTaskPopup(string.Format(LocalizationManager.GetTermTranslation(SINGLETON.InvestmentQuantityTerm), _targetNumber, I2.Loc.LocalizationManager.GetTermTranslation(string.Format(InvestmentsManager.SINGLETON.InvestmentTitleTerm, _investmentID+1))));
                break;
            case Constants.TaskInfo.TaskType.MoneyGathering:
                // string.Format uses Money's ToString, which returns the Value text such as "1.50
                // m".
                HUDManager.SINGLETON.ShowTaskPopup(string.Format(LocalizationManager.GetTermTranslation(MoneyGatheringTerm), _targetMoney));
                break;
            case Constants.TaskInfo.TaskType.TapCount:
                HUDManager.SINGLETON.ShowTaskPopup(string.Format(LocalizationManager.GetTermTranslation(TapCountTerm), _targetNumber));
                break;
            case Constants.TaskInfo.TaskType.PickUpgrade:
                HUDManager.SINGLETON.ShowTaskPopup(string.Format(LocalizationManager.GetTermTranslation(PickUpgradeTerm), _pickLevelTarget.ToString("F1")));
                break;
            case Constants.TaskInfo.TaskType.BoxOpened:
                HUDManager.SINGLETON.ShowTaskPopup(string.Format(LocalizationManager.GetTermTranslation(BoxOpenedTerm), _targetNumber));
                break;
        }

        HUDManager.SINGLETON.UpdateTasksWindow();
        HUDManager.SINGLETON.ActivateTaskNotification();
        LevelManager.SINGLETON.SocialButtons.SubmitLeaderboard();
        FXPlayer.SINGLETON.PlaySound((int)Constants.SoundInfo.AudioIndices.TaskComplete);
    }

    /// <summary>
    /// For premium coin rewards, an analytics event is sent first, carrying the coin total expected
    /// after the reward.
    /// </summary>
    public void ActivateReward()
    {
        if (_rewardType == Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin)
        {
            GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("Task", _rewardValue, LevelManager.SINGLETON.CurrentPremiumCoins + _rewardValue);
        }
        PowerUpManager.SINGLETON.ActivateEffect(_rewardType, Vector3.zero, _rewardValue, _rewardCancelIncrease, _rewardCountForTask);        
    }

    public void LoadSettings()
    {
        // Restores the saved task. Reward text, sprite and flags are not saved; they are looked up
        // again by reward type below.
        _currentTaskType = (Constants.TaskInfo.TaskType)ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.CurrentTaskType;
        // Setting the previous type to the loaded one makes the next SetNewTask pick a different
        // type.
        _previousTaskType = _currentTaskType;
        _targetNumber = ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.TargetNumber;
        _remainingNumber = ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.RemainingNumber;
        _pickLevelTarget = ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.PickLevelTarget;
        _targetMoney = new Money(ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.TargetMoneyValue, ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.TargetMoneyLevel);
        _remainingMoney = new Money(ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.RemainingMoneyValue, ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.RemainingMoneyLevel);
        _investmentID = ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.InvestmentID;
        _isTaskCompleted = ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.IsTaskCompleted;
        _rewardType = (Constants.GameplayInfo.PowerUpTypes)ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.RewardType;
        _rewardValue = ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.RewardValue; 

        bool tasksCalcCompleted = false;
        // Takes the first task entry with a matching reward type. If none matches, the term,
        // sprite and flags keep their previous values.
        for (int i = 0; i < GameValues.RewardsInfo.Tasks.Count && !tasksCalcCompleted; i++)
        {            
            if (GameValues.RewardsInfo.Tasks[i].PowerUpType == _rewardType)
            {
                _currentRewardTranslationTerm = GameValues.RewardsInfo.Tasks[i].EffectDescriptionTerm;
                _currentRewardSpriteName = GameValues.RewardsInfo.Tasks[i].SpriteName;
                _rewardCancelIncrease = GameValues.RewardsInfo.Tasks[i].CancelBonus;
                _rewardCountForTask = GameValues.RewardsInfo.Tasks[i].CountForTask;
                tasksCalcCompleted = true;
            }
        }

        // A saved type of None starts a fresh task; SetNewTask refreshes the HUD itself.
        if (_currentTaskType == Constants.TaskInfo.TaskType.None)
        {
            SetNewTask();
        }
        else
        {
            HUDManager.SINGLETON.UpdateTaskInGameLabel();
            HUDManager.SINGLETON.UpdateTasksWindow();
        }
        // A task saved as completed shows its notification again after loading.
        if (_isTaskCompleted)
        {
            HUDManager.SINGLETON.ActivateTaskNotification();
        }
    }

    /// <summary>
    /// Only reward type and value are stored. CancelBonus and CountForTask are not saved here;
    /// LoadSettings takes them from the task entry of that reward type.
    /// </summary>
    public void SaveSettings()
    {
        ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.CurrentTaskType = (int)_currentTaskType;
        ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.TargetNumber = _targetNumber;
        ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.RemainingNumber = _remainingNumber;
        ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.PickLevelTarget = _pickLevelTarget;
        // Money is stored as its mantissa and level; LoadSettings rebuilds it through the
        // constructor, which renormalizes it.
        ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.TargetMoneyValue = _targetMoney.NumericValue;
        ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.TargetMoneyLevel = _targetMoney.CurrentLevel;
        ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.RemainingMoneyValue = _remainingMoney.NumericValue;
        ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.RemainingMoneyLevel = _remainingMoney.CurrentLevel;
        ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.InvestmentID = _investmentID;
        ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.IsTaskCompleted = _isTaskCompleted;
        ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.RewardType = (int)_rewardType;
        ProfileServer.SINGLETON.GameProgressInfo.TaskUserSettings.RewardValue = _rewardValue;               
    }

    /// <summary>
    /// Counts only purchases of the targeted investment. The HUD is refreshed whether or not this
    /// call completes the task.
    /// </summary>
    public void InvestmentIncreased(int investmentID)
    {
        if (_isTaskCompleted || _currentTaskType != Constants.TaskInfo.TaskType.InvestmentQuantity || investmentID != _investmentID)
        {
            return;
        }
        _remainingNumber -= 1;
        if (_remainingNumber <= 0)
        {
            TaskComplete();
        }

        HUDManager.SINGLETON.UpdateTaskInGameLabel();
        HUDManager.SINGLETON.UpdateTasksWindow();
    }

    public void PremiumUnboxed()
    {
    }

    /// <summary>
    /// Uses Money subtraction, so an overshoot normalizes to a negative plain amount. For example,
    /// 1 k − 1.5 k gives -500 at None, which is ≤ zero, so the task completes.
    /// </summary>
    public void MoneyAdded(Money quantity)
    {
        if (_isTaskCompleted || _currentTaskType != Constants.TaskInfo.TaskType.MoneyGathering)
        {
            return;
        }
        _remainingMoney -= quantity;
        if (_remainingMoney <= (Money) 0.0f)
        {
            TaskComplete();
        }

        HUDManager.SINGLETON.UpdateTaskInGameLabel();
        HUDManager.SINGLETON.UpdateTasksWindow();
    }

    /// <summary>
    /// Each tap counts as one, with the same early return, completion check and refresh as
    /// InvestmentIncreased.
    /// </summary>
    public void ScreenTapped()
    {
        if (_isTaskCompleted || _currentTaskType != Constants.TaskInfo.TaskType.TapCount)
        {
            return;
        }
        _remainingNumber -= 1;
        if (_remainingNumber <= 0)
        {
            TaskComplete();
        }

        HUDManager.SINGLETON.UpdateTaskInGameLabel();
        HUDManager.SINGLETON.UpdateTasksWindow();
    }

    /// <summary>
    /// No counter is kept here; progress is re-read from the pick level, so a jump of several
    /// levels past the target also completes the task.
    /// </summary>
    public void PickIncreasedLevel()
    {
        if (_isTaskCompleted || _currentTaskType != Constants.TaskInfo.TaskType.PickUpgrade)
        {
            return;
        }
        float remaining = _pickLevelTarget - LevelManager.SINGLETON.PickMiner.CurrentLevel;
        if (remaining <= 0)
        {
            TaskComplete();
        }

        HUDManager.SINGLETON.UpdateTaskInGameLabel();
        HUDManager.SINGLETON.UpdateTasksWindow();
    }

    /// <summary>
    /// Each opened box counts as one, with the same early return and completion rule as the other
    /// counters.
    /// </summary>
    public void BoxOpened()
    {
        if (_isTaskCompleted || _currentTaskType != Constants.TaskInfo.TaskType.BoxOpened)
        {
            return;
        }
        _remainingNumber -= 1;
        if (_remainingNumber <= 0)
        {
            TaskComplete();
        }

        HUDManager.SINGLETON.UpdateTaskInGameLabel();
        HUDManager.SINGLETON.UpdateTasksWindow();
    }
    #endregion

    void OnDestroy()
    {
    }
}
