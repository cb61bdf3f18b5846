/*
 * Shows the turbo miner's remaining time under a translated heading and tints the background with
 * the inspector color on activation.
 */
using UnityEngine;
using Constants;
using I2.Loc;

public class PowerUpTimeTurboMinerLabel : PowerUpTimeLabel
{
    public Color TurboMinerColor;

    public PowerUpTimeTurboMinerLabel() { }

    public override void updateTextLabel()
    {
        // The heading is looked up every frame, so a language change shows without a handler.
        string term = LocalizationManager.GetTermTranslation("PowerUps/TurboMinerTimeLeft");

        _textLabel.text = term + ": " + GameplayInfo.GetTranslatedTime(_powerUpTimeLeft);
    }

    public void ActivateEffect(GameplayInfo.PowerUpTypes powerUpType, float duration, float multiplier)
    {
        base.ActivateEffect(powerUpType, duration, multiplier);

        if (BackgroundSprite != null)
        {
            BackgroundSprite.color = TurboMinerColor;
        }
    }
}
