/*
 * Shows a timed investment power-up as "multiplier x name: time left" and tints the background by
 * whether the investment goes up or down. The base class counts the time down and calls
 * updateTextLabel each frame, while this class keeps the translated name current on activation and
 * on language change.
 */
using UnityEngine;
using Constants;
using I2.Loc;

public class PowerUpTimeInvestmentLabel : PowerUpTimeLabel
{
    public Color GoodColor, BadColor;

    private string _currentEffectName = string.Empty;

    public PowerUpTimeInvestmentLabel() { }

    public override void updateTextLabel()
    {
        _textLabel.text = _currentEffectMultiplier + "x " + _currentEffectName + ": " + GameplayInfo.GetTranslatedTime(_powerUpTimeLeft);
    }

    public override void OnChangeLanguage()
    {
        _currentEffectName = LocalizationManager.GetTermTranslation(GameplayInfo.POWER_UP_TERMS[(int)_currentEffect]);
    }

    /// <summary>
    /// Hides rather than overrides the base method, so the name and tint are set only when it is
    /// called through this type.
    /// </summary>
    public void ActivateEffect(GameplayInfo.PowerUpTypes powerUpType, float duration, float multiplier)
    {
        base.ActivateEffect(powerUpType, duration, multiplier);

        _currentEffectName = LocalizationManager.GetTermTranslation(GameplayInfo.POWER_UP_TERMS[(int)powerUpType]);

        // Any other power-up type leaves the background color as it was.
        switch (powerUpType)
        {
            case GameplayInfo.PowerUpTypes.DecreaseInvestment:
                if (BackgroundSprite != null)
                {
                    BackgroundSprite.color = BadColor;
                }
                break;
            case GameplayInfo.PowerUpTypes.IncreaseInvestment:
                if (BackgroundSprite != null)
                {
                    BackgroundSprite.color = GoodColor;
                }
                break;
        }
    }
}
