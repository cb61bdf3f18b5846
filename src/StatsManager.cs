using I2.Loc;
using System;
using UnityEngine;

/// <summary>
/// Represents the statistics for the gameplay.
/// </summary>
public class StatsManager : MonoBehaviour
{
    /// Instance of StatsManager
    private static StatsManager _instance = null;
    
    /// UI Label for the unboxed premum coin values.
    private UILabel _unboxedPremiumValue;
    
    /// UI Label for the days reset left values.
    private UILabel _daysResetValue;
    
    /// UI Label for the mining taps this game values.
    private UILabel _miningTapsThisGameValue;
    
    /// UI Label for the mining taps global values.
    private UILabel _miningTapsGlobalValue;
    
    /// UI Label for the boxes opened values.
    private UILabel _boxesOpenedValue;
    
    /// UI Label for the tasks completed values.
    private UILabel _tasksCompletedValue;
    
    /// UI Label for the game resets values.
    private UILabel _gameResetsValue;
    
    /// UI Label for the total coin bonus values.
    private UILabel _totalCoinsBonusValue;
    
    /// UI Label for the max offline earnings values.
    private UILabel _maxOfflineEarningsValue;
    
    /// UI Label for the game open time values.
    private UILabel _gameOpenTimeValue;
    
    /// Amount of unboxed premium values.
    private int _unboxedPremium;
    
    /// Amount of taps this game.
    private ulong _tapsThisGame;
    
    /// Amount of taps global values.
    private ulong _tapsGlobal;
    
    /// Amount of boxes opened
    private int _boxesOpened;
    
    /// Amount of tasks completed.
    private int _tasksCompleted;
    
    /// Time that the game has been open
    private TimeSpan _gameOpenTime;

    /// Term to use for the days, hours, minutes and seconds left labels.
    public string TimeLabelTerm;

    /// Term to use for the bonus in the resets label.
    public string BonusTerm;

    /// Term to use for the seconds in the offline earnings.
    public string SecondTerm;

    /// Gets the instance of StatsManager.
    public static StatsManager SINGLETON
    {
        get
        {
            return _instance;
        }
    }

    /// Gets or sets the amount of unboxed premium values.
    public int UnboxedPremium
    {
        get 
        { 
            return _unboxedPremium; 
        }
        set 
        { 
            _unboxedPremium = value; 
        }
    }

    /// Gets the amount of time until the reset is available.
    public TimeSpan DaysReset
    {
        get 
        {
            // Midnight today plus one day is the next local midnight; at 22:30 this returns 1h
            // 30m.
            DateTime nextMidnight = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            nextMidnight += new TimeSpan(1, 0, 0, 0);
            return nextMidnight - DateTime.Now;
        }
    }

    /// Gets or sets the amount of taps this game values.
    public ulong TapsThisGame
    {
        get 
        { 
            return _tapsThisGame; 
        }
        set 
        { 
            _tapsThisGame = value; 
        }
    }

    /// Gets or sets the amount of taps global values.
    public ulong TapsGlobal
    {
        get 
        { 
            return _tapsGlobal; 
        }
        set 
        { 
            _tapsGlobal = value; 
        }
    }

    /// Gets or sets the amount of boxes opened values.
    public int BoxesOpened
    {
        get 
        { 
            return _boxesOpened; 
        }
        set 
        { 
            _boxesOpened = value; 
        }
    }

    /// Gets or sets the amount of tasks completed values.
    public int TasksCompleted
    {
        get 
        { 
            return _tasksCompleted; 
        }
        set 
        { 
            _tasksCompleted = value; 
        }
    }

    /// Gets the value of the max offline earnings.
    public Money MaxOfflineEarnings 
    { 
        get 
        {
            return InvestmentsManager.SINGLETON.GetMaxOfflineIncomesPerSecond(); 
        }
    }

    /// Gets of sets the amount of time that the game has been open.
    public TimeSpan GameOpenTime 
    { 
        get
        {
            // realtimeSinceStartup counts from app launch, so the saved total plus the current
            // session gives all time played; it keeps counting while paused.
            return _gameOpenTime + new TimeSpan(0, 0, (int) Time.realtimeSinceStartup);
        }
        set 
        {
            _gameOpenTime = value;
        }
    }

    /// Awake is called when the script instance is being loaded.
    private void Awake()
    {
        //Check to see if the _instance of the SingletonManager has been set.
        if(_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }

        // The path depends on the exact names in the scene hierarchy; renaming any object in it
        // makes Find return null and the next call throw.
        Transform statsLabels = GameObject.Find("UI Root").transform.Find("GameplayHUD").Find("Panels").Find("5StatsPanel").Find("StatsLabels");
        _unboxedPremiumValue = statsLabels.Find("1UnboxedPremiumLabel").GetChild(0).GetComponent<UILabel>();
        _daysResetValue = statsLabels.Find("2DaysResetLabel").GetChild(0).GetComponent<UILabel>();
        _miningTapsThisGameValue = statsLabels.Find("3MinningTapsThisGameLabel").GetChild(0).GetComponent<UILabel>();
        _miningTapsGlobalValue = statsLabels.Find("4MinningTapsGlobalLabel").GetChild(0).GetComponent<UILabel>();
        _boxesOpenedValue = statsLabels.Find("5BoxesOpenedLabel").GetChild(0).GetComponent<UILabel>();
        _tasksCompletedValue = statsLabels.Find("6TasksCompletedLabel").GetChild(0).GetComponent<UILabel>();
        _gameResetsValue = statsLabels.Find("7GameResetsLabel").GetChild(0).GetComponent<UILabel>();
        _totalCoinsBonusValue = statsLabels.Find("8TotalCoinsBonusLabel").GetChild(0).GetComponent<UILabel>();
        _maxOfflineEarningsValue = statsLabels.Find("9OfflineEarningMaxLabel").GetChild(0).GetComponent<UILabel>();
        _gameOpenTimeValue = statsLabels.Find("10GameOpenTimeLabel").GetChild(0).GetComponent<UILabel>();
    }

    /// Sets all the UI labels.
    public void SetLabelValues()
    {
        // The displayed cap of 25 is fixed here and not enforced on the value.
        _unboxedPremiumValue.text = _unboxedPremium + "/" + 25;
        TimeSpan resetTime = DaysReset;
        // The TimeLabelTerm translation must take {0} hours, {1} minutes and {2} seconds.
        _daysResetValue.text = String.Format(LocalizationManager.GetTermTranslation(TimeLabelTerm), resetTime.Hours, resetTime.Minutes, resetTime.Seconds);
        _miningTapsThisGameValue.text = _tapsThisGame.ToString();
        _miningTapsGlobalValue.text = _tapsGlobal.ToString();
        _boxesOpenedValue.text = _boxesOpened.ToString();
        _tasksCompletedValue.text = _tasksCompleted.ToString();
        float resetBonus = PlayerPrefs.GetFloat("ResetBonus", 0);
        // The stored bonus is a fraction, e.g. 0.15 is shown as "15%".
        _gameResetsValue.text = ProfileServer.SINGLETON.GameProgressInfo.ResetGameCount.ToString() + " (" + resetBonus * 100.0f + "% " + LocalizationManager.GetTermTranslation(BonusTerm) + ")";
        _totalCoinsBonusValue.text = "+" + LevelManager.SINGLETON.CoinBonus.ToString() + "%";
        _maxOfflineEarningsValue.text = (string)MaxOfflineEarnings + "/" + LocalizationManager.GetTermTranslation(SecondTerm);
        TimeSpan timePlayed = GameOpenTime;
        // Whole days are counted in the hours: 1 day 2 hours displays as 26 hours.
        _gameOpenTimeValue.text = String.Format(LocalizationManager.GetTermTranslation(TimeLabelTerm), (int)timePlayed.TotalHours, timePlayed.Minutes, timePlayed.Seconds);

        //Position of he labels is wrong when the text gets longer
        _unboxedPremiumValue.overflowMethod = UILabel.Overflow.ResizeFreely;
        _daysResetValue.overflowMethod = UILabel.Overflow.ResizeFreely;
        _miningTapsThisGameValue.overflowMethod = UILabel.Overflow.ResizeFreely;
        _miningTapsGlobalValue.overflowMethod = UILabel.Overflow.ResizeFreely;
        _boxesOpenedValue.overflowMethod = UILabel.Overflow.ResizeFreely;
        _tasksCompletedValue.overflowMethod = UILabel.Overflow.ResizeFreely;
        _gameResetsValue.overflowMethod = UILabel.Overflow.ResizeFreely;
        _totalCoinsBonusValue.overflowMethod = UILabel.Overflow.ResizeFreely;
        _maxOfflineEarningsValue.overflowMethod = UILabel.Overflow.ResizeFreely;
        _gameOpenTimeValue.overflowMethod = UILabel.Overflow.ResizeFreely;
        
    }

    /// Loads the local settings.
    public void LoadSettings()
    {
        _unboxedPremium = ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.UnboxedPremium;
        _tapsThisGame = ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.TapsThisGame;
        _tapsGlobal = ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.TapsGlobal;
        _boxesOpened = ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.BoxesOpened;
        _tasksCompleted = ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.TasksCompleted;
        _gameOpenTime = new TimeSpan(ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.GameOpenTimeDays, ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.GameOpenTimeHours, ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.GameOpenTimeMinutes, ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.GameOpenTimeSeconds);
    }

    /// Saves the local settings.
    public void SaveSettings()
    {
        // Recomputed the same way as GameOpenTime; it is split into parts so LoadSettings can
        // rebuild the TimeSpan with its four-part constructor.
        TimeSpan timePlayed = _gameOpenTime + new TimeSpan(0, 0, (int) Time.realtimeSinceStartup);
        ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.UnboxedPremium = _unboxedPremium;
        ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.TapsThisGame = _tapsThisGame;
        ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.TapsGlobal = _tapsGlobal;
        ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.BoxesOpened = _boxesOpened;
        ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.TasksCompleted = _tasksCompleted;
        ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.GameOpenTimeDays = timePlayed.Days;
        ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.GameOpenTimeHours = timePlayed.Hours;
        ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.GameOpenTimeMinutes = timePlayed.Minutes;
        ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.GameOpenTimeSeconds = timePlayed.Seconds;
    }

    /// Resets the manager.
    public void ResetGame()
    {
        // Only the per-game taps go back to zero; all other statistics persist across game resets.
        _tapsThisGame = 0;
    }

    /// Called on the destruction of the game object
    void OnDestroy()
    {
        _unboxedPremiumValue = null;
        _daysResetValue = null;
        _miningTapsThisGameValue = null;
        _miningTapsGlobalValue = null;
        _boxesOpenedValue = null;
        _tasksCompletedValue = null;
        _gameResetsValue = null;
        _totalCoinsBonusValue = null;
        _maxOfflineEarningsValue = null;
        _gameOpenTimeValue = null;
    }
}
