/*
 * Tracks the pick upgrade level and the two values tied to it, using the per-level increment and
 * price lists in GameValues. Level 1 uses index 0, so at level n the entries at index n hold the
 * next increment and the price of reaching level n+1. IncreseLevel advances the level, the
 * increment and the price together. SaveSettings and LoadSettings store each Money as a mantissa
 * and level pair in the profile.
 */
using UnityEngine;

public class PickMiner
{   
    public const int INCREASE_LEVEL = 1;              
    /// <summary>
    /// These initializers read GameValues when the object is constructed, so those lists must
    /// already be filled.
    /// </summary>
    public Money _currentIncreaseValue = GameValues.CountingMachineInfo.IncrementPerLevel[0];
    public int _currentLevel = 1;
    public Money _nextLevelPrice = GameValues.CountingMachineInfo.PricePerLevel[0];
    
    public Money CurrentIncreaseValue
    {
        get
        {
            return _currentIncreaseValue;
        }
    }       

    public int CurrentLevel
    {
        get
        {
            return _currentLevel;
        }
    }

    public Money NextIncreaseValue
    {
        get
        {
            return GetNextIncreaseValue();
        }
    }

    public int NextLevel
    {
        get
        {
            return _currentLevel + INCREASE_LEVEL;
        }
    }

    public Money NextLevelPrice
    {
        get
        {
            return _nextLevelPrice;
        }
    }
    
    public string CurrentLevelName
    {
        get
        {
            return "v" + _currentLevel;
        }
    }

    public string NextLevelName
    {
        get
        {
            return "v" + NextLevel;
        }
    }


    /// <summary>
    /// The next increment is read while _currentLevel still holds the old level, and the price is
    /// looked up after the level moves. From level 1 this gives increment IncrementPerLevel[1],
    /// level 2 and price PricePerLevel[2].
    /// </summary>
    public void IncreseLevel()
    {        
        _currentIncreaseValue = NextIncreaseValue;
        _currentLevel = NextLevel;
        SetNextPrice();
    }    

    public void ResetPick()
    {
        _currentIncreaseValue = GameValues.CountingMachineInfo.IncrementPerLevel[0];
        _currentLevel = 1;
        _nextLevelPrice = GameValues.CountingMachineInfo.PricePerLevel[0];
    }

    /// <summary>
    /// Rebuilding through the (float, int) constructor renormalizes each saved pair.
    /// </summary>
    public void LoadSettings()
    {
        _currentIncreaseValue = new Money(ProfileServer.SINGLETON.GameProgressInfo.PickMinerUserSettings.CurrentIncreaseMoneyValue, ProfileServer.SINGLETON.GameProgressInfo.PickMinerUserSettings.CurrentIncreaseMoneyLevel);
        _currentLevel = ProfileServer.SINGLETON.GameProgressInfo.PickMinerUserSettings.CurrentLevel;
        _nextLevelPrice = new Money(ProfileServer.SINGLETON.GameProgressInfo.PickMinerUserSettings.CurrentNextLevelPriceMoneyValue, ProfileServer.SINGLETON.GameProgressInfo.PickMinerUserSettings.CurrentNextLevelPriceMoneyLevel);
    }

    public void SaveSettings()
    {
        ProfileServer.SINGLETON.GameProgressInfo.PickMinerUserSettings.CurrentIncreaseMoneyValue = _currentIncreaseValue.NumericValue;
        ProfileServer.SINGLETON.GameProgressInfo.PickMinerUserSettings.CurrentIncreaseMoneyLevel = _currentIncreaseValue.CurrentLevel;
        ProfileServer.SINGLETON.GameProgressInfo.PickMinerUserSettings.CurrentLevel = _currentLevel;
        ProfileServer.SINGLETON.GameProgressInfo.PickMinerUserSettings.CurrentNextLevelPriceMoneyValue = _nextLevelPrice.NumericValue;
        ProfileServer.SINGLETON.GameProgressInfo.PickMinerUserSettings.CurrentNextLevelPriceMoneyLevel = _nextLevelPrice.CurrentLevel;
    }

    /// <summary>
    /// Past the end of the price list, the next price becomes zero.
    /// </summary>
    private void SetNextPrice()
    {
        if (_currentLevel < GameValues.CountingMachineInfo.PricePerLevel.Count)
        {
            _nextLevelPrice = GameValues.CountingMachineInfo.PricePerLevel[_currentLevel];
        }
        else
        {
            _nextLevelPrice = (Money) 0.0f;
        }
    }

    private Money GetNextIncreaseValueLowerLevel()
    {
        if (_currentLevel < GameValues.CountingMachineInfo.IncrementPerLevel.Count)
        {
            return GameValues.CountingMachineInfo.IncrementPerLevel[_currentLevel];
        }
        return (Money) 0.0f;                
    }

    /// <summary>
    /// Past the end of the increment list, this returns zero.
    /// </summary>
    private Money GetNextIncreaseValue()
    {
        if (_currentLevel < GameValues.CountingMachineInfo.IncrementPerLevel.Count)
        {
            return GameValues.CountingMachineInfo.IncrementPerLevel[_currentLevel];
        }        
        return (Money) 0.0f;                
    }
}
