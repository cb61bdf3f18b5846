/*
 * Shows a timed tap-multiplier power-up as "multiplier x name: time left" while the base class
 * counts the time down. The name is translated on activation and again on each language change.
 */
using UnityEngine;
using Constants;
using I2.Loc;

public class PowerUpTimeTapMultiplierLabel : PowerUpTimeLabel
{
    private string _currentEffectName = string.Empty;

    public PowerUpTimeTapMultiplierLabel() { }

    public override void updateTextLabel()
    {
        _textLabel.text = _currentEffectMultiplier + "x " + _currentEffectName + ": " + GameplayInfo.GetTranslatedTime(_powerUpTimeLeft);
    }

    public override void OnChangeLanguage()
    {
        _currentEffectName = LocalizationManager.GetTermTranslation(GameplayInfo.POWER_UP_TERMS[(int)_currentEffect]);
    }

    /// <summary>
    /// Hides the base method, so the name is stored only when it is called through this type.
    /// </summary>
    public void ActivateEffect(GameplayInfo.PowerUpTypes powerUpType, float duration, float multiplier)
    {
        base.ActivateEffect(powerUpType, duration, multiplier);

        _currentEffectName = LocalizationManager.GetTermTranslation(GameplayInfo.POWER_UP_TERMS[(int)powerUpType]);
    }
}
