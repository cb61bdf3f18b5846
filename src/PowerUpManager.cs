using I2.Loc;
using System.Collections.Generic;
using Constants;
using UnityEngine;

/// <summary>
/// Manager for the power up functionality.
/// </summary>
public class PowerUpManager : MonoBehaviour
{
    /// Instance of PowerUpManager
    private static PowerUpManager _instance = null;
    
    /// List of power up templates
    private List<PowerUpBase> _powerUpList;
    
    /// List with all the current power ups.
    private List<PowerUpBase> _currentPowerUpList;

    /// Gets the instance of PowerUpManager.
    public static PowerUpManager SINGLETON
    {
        get
        {
            return _instance;
        }
    }

    /// Gets the the tap multiplier duration left.
    public float TapMultiplierDurationLeft
    {
        get
        {
            // Templates are stored in enum order starting at index 0, so the enum value minus one
            // is the index; this assumes the enum's first member is 1.
            return _powerUpList[(int)GameplayInfo.PowerUpTypes.TapMultiplier - 1].Duration;
        }
    }

    /// Gets the the increase or decrease investment duration left.
    public float IncreaseInvestmentDurationLeft
    {
        get
        {
            return _powerUpList[(int)GameplayInfo.PowerUpTypes.IncreaseInvestment - 1].Duration;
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
            // Initialisation continues even on the duplicate that is being destroyed, since
            // Destroy only takes effect at the end of the frame.
            Destroy(this.gameObject);
        }

        _currentPowerUpList = new List<PowerUpBase>();
        _powerUpList = new List<PowerUpBase>();
        //They order must be the same as the GameplayInfo.PowerUpTypes enum.
        _powerUpList.Add(new PowerUpDecreaseInvestments());
        _powerUpList.Add(new PowerUpDecreaseMoney());
        _powerUpList.Add(new PowerUpIncreaseInvestments());
        _powerUpList.Add(new PowerUpMoneyBlast());
        _powerUpList.Add(new PowerUpTapMultiplier());
        _powerUpList.Add(new PowerUpLoseInvestment());
        _powerUpList.Add(new PowerUpEarnPremiumCoin());
        _powerUpList.Add(new PowerUpEarnUnboxedPremiumCoin());
        _powerUpList.Add(new PowerUpMoneyBlastMini());
        _powerUpList.Add(new PowerUpAutoTap());
        _powerUpList.Add(new PowerUpSpecialDelivery());
    }

    /// Updates the power up effect.
    void Update()
    {
        // No power-up loses time while sleep mode is on.
        if (LevelManager.SINGLETON.SleepModeActivated)
        {
            return;
        }

        // Walks the list backwards, so removing an expired power-up skips none of the others.
        for(int i = _currentPowerUpList.Count - 1; i >= 0; i--)
        {
            // Special delivery has no timer; it ends only once the delivered count reaches the
            // target.
            if(_currentPowerUpList[i].GetType() == typeof(PowerUpSpecialDelivery))
            {
                if(LevelManager.SINGLETON.BoxesDelivered >= LevelManager.SINGLETON.BoxesToDeliver)
                {
                    _currentPowerUpList[i].Duration = 0;
                    _currentPowerUpList[i].ResetEffect();
                    _currentPowerUpList.RemoveAt(i);
                }
            }
            else
            {
                _currentPowerUpList[i].Duration -= UnityEngine.Time.deltaTime;
                if(_currentPowerUpList[i].Duration < 0)
                {
                    _currentPowerUpList[i].Duration = 0;
                    _currentPowerUpList[i].ResetEffect();
                    _currentPowerUpList.RemoveAt(i);
                }
            }
        }
    }

    /// Resets the manager and all the current power ups.
    public void ResetGame()
    {
        foreach(PowerUpBase powerUp in _currentPowerUpList)
        {
            powerUp.Duration = 0;
            powerUp.ResetEffect();
        }
        _currentPowerUpList.Clear();
    }

    /// Loads the local settings.
    public void LoadSettings()
    {
        //Workaorund to create two new power up types.
        if(ProfileServer.SINGLETON.GameProgressInfo.PowerUpUserSettings.CurrentPowerUpList.Count < _powerUpList.Count)
        {
            // Older saved lists lack the last two types; appending them in enum order keeps saved
            // index i aligned with template index i.
            ProfileServer.SINGLETON.GameProgressInfo.PowerUpUserSettings.CurrentPowerUpList.Add(new PowerUpAutoTap());
            ProfileServer.SINGLETON.GameProgressInfo.PowerUpUserSettings.CurrentPowerUpList.Add(new PowerUpSpecialDelivery());
        }

        List<PowerUpBase> powerUps = ProfileServer.SINGLETON.GameProgressInfo.PowerUpUserSettings.CurrentPowerUpList;
        for(int i = 0; i < powerUps.Count; i++)
        {
            //Custom behaviour
            if(powerUps[i].Duration > 0)
            {
                if(powerUps[i].GetType() == typeof(PowerUpTapMultiplier))
                {
                    // The tap multiplier goes through its own path so that restoring it does not
                    // open the confirmation panel or trigger an avatar comment.
                    ActivateTapMultiplayerNoConfirmationPanel(powerUps[i].ModifierValue, powerUps[i].Duration);
                }
                else
                {
                    // The template itself is activated, not a copy, so saved index i has to match
                    // template index i.
                    _currentPowerUpList.Add(_powerUpList[i]);
                    int index = _currentPowerUpList.Count - 1;
                    _currentPowerUpList[index].ModifierValue = powerUps[i].ModifierValue;
                    _currentPowerUpList[index].Duration = powerUps[i].Duration;
                    _currentPowerUpList[index].ApplyEffect();
                }
            }
        }
    }

    /// Saves the local settings.
    public void SaveSettings()
    {
        for(int i = 0; i < _powerUpList.Count; i++)
        {
            // Writes every template, active or not; an inactive one is saved with Duration 0 after
            // expiry, so LoadSettings skips it.
            ProfileServer.SINGLETON.GameProgressInfo.PowerUpUserSettings.CurrentPowerUpList[i] = _powerUpList[i];
        }
    }

    /// Activates the power up effect.
    public void ActivateEffect(GameplayInfo.PowerUpTypes effectToActivate, Vector3 customPosition, float modifier, bool cancelIncrease, bool countForTask, float duration = 0, bool avatarComment = true, bool hasCustomPosition = false, bool openConfirmationPanel = true)
    {
        // Same index rule as the templates: the enum value minus one.
        int powerUpIndex = (int)effectToActivate - 1;
        bool newPowerUpIsSameType = false;
        
        //Check to see if the new power up is the same type as another one that is active.
        if(effectToActivate == GameplayInfo.PowerUpTypes.DecreaseInvestment || effectToActivate == GameplayInfo.PowerUpTypes.IncreaseInvestment)
        {
            for(int i = 0; i < _currentPowerUpList.Count && !newPowerUpIsSameType; i++)
            {
                if(_currentPowerUpList[i].GetType() == typeof(PowerUpIncreaseInvestments) 
                || _currentPowerUpList[i].GetType() == typeof(PowerUpDecreaseInvestments))
                {
                    newPowerUpIsSameType = true;
                    _currentPowerUpList[i].Duration = 0;
                    _currentPowerUpList[i].ResetEffect();                    

                    _powerUpList[powerUpIndex].ModifierValue = modifier;
                    _powerUpList[powerUpIndex].Duration = duration;
                    _powerUpList[powerUpIndex].AvatarComment = avatarComment;
                    _powerUpList[powerUpIndex].HasCustomPosition = hasCustomPosition;
                    _powerUpList[powerUpIndex].CustomPosition = customPosition;
                    _currentPowerUpList[i] = _powerUpList[powerUpIndex];
                }
            }
        }

        if(!newPowerUpIsSameType)
        {
            _powerUpList[powerUpIndex].ModifierValue = modifier;
            _powerUpList[powerUpIndex].Duration = duration;
            _powerUpList[powerUpIndex].AvatarComment = avatarComment;
            _powerUpList[powerUpIndex].HasCustomPosition = hasCustomPosition;
            _powerUpList[powerUpIndex].CustomPosition = customPosition;
            //Custom behaviour
            if(effectToActivate == GameplayInfo.PowerUpTypes.MoneyBlast)
            {
                ((PowerUpMoneyBlast)_powerUpList[powerUpIndex]).CancelIncrease = cancelIncrease;
                ((PowerUpMoneyBlast)_powerUpList[powerUpIndex]).CountForTask = countForTask;
            }
            else if(effectToActivate == GameplayInfo.PowerUpTypes.MoneyBlastMini)
            {
                ((PowerUpMoneyBlastMini)_powerUpList[powerUpIndex]).CancelIncrease = cancelIncrease;
                ((PowerUpMoneyBlastMini)_powerUpList[powerUpIndex]).CountForTask = countForTask;
            }
            else if(effectToActivate == GameplayInfo.PowerUpTypes.TapMultiplier)
            {
                ((PowerUpTapMultiplier)_powerUpList[powerUpIndex]).OpenConfirmationPanel = openConfirmationPanel;
                // Only these types are tracked for expiry; any other type gets ApplyEffect below
                // but is never timed or reset by this manager.
                ListOnce(_powerUpList[powerUpIndex]);
            }
            else if(effectToActivate == GameplayInfo.PowerUpTypes.DecreaseInvestment || effectToActivate == GameplayInfo.PowerUpTypes.IncreaseInvestment)
            {
                _currentPowerUpList.Add(_powerUpList[powerUpIndex]);
            }
            else if(effectToActivate == GameplayInfo.PowerUpTypes.AutoTap)
            {
                ListOnce(_powerUpList[powerUpIndex]);
            }
            else if(effectToActivate == GameplayInfo.PowerUpTypes.SpecialDelivery)
            {
                ListOnce(_powerUpList[powerUpIndex]);
            }
        }
        // Applied in both branches, including when it replaced an opposing investment power-up.
        _powerUpList[powerUpIndex].ApplyEffect();
    }

    /// Activates the tap multiplayer without a confirmation panel.
    public void ActivateTapMultiplayerNoConfirmationPanel(float modifier, float duration)
    {
        int powerUpIndex = (int)GameplayInfo.PowerUpTypes.TapMultiplier - 1;
        _powerUpList[powerUpIndex].ModifierValue = modifier;
        _powerUpList[powerUpIndex].Duration = duration;
        _powerUpList[powerUpIndex].AvatarComment = false;
        ((PowerUpTapMultiplier)_powerUpList[powerUpIndex]).OpenConfirmationPanel = false;
        _powerUpList[powerUpIndex].ApplyEffect();
        ListOnce(_powerUpList[powerUpIndex]);
    }

    /// Tracks a power-up for expiry once, so one that is still running restarts its timer instead
    /// of running down twice.
    private void ListOnce(PowerUpBase powerUp)
    {
        if (!_currentPowerUpList.Contains(powerUp))
            _currentPowerUpList.Add(powerUp);
    }

    /// Called on the destruction of the game object
    void OnDestroy()
    {
        _powerUpList.Clear();
        _currentPowerUpList.Clear();
        _powerUpList = null;
        _currentPowerUpList = null;
    }
}
