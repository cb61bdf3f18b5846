using UnityEngine;
using static Constants.GameplayInfo;

/// <summary>
/// Class containing the power up that increases the earning per tap value for a determined amount of time
/// </summary>
[System.Serializable]
public class PowerUpTapMultiplier : PowerUpBase
{
    //Holds if the confirmation panel should be opened, or the effect performed directly
    public bool OpenConfirmationPanel = true;

    //Used to see if the power up effect should be disabled, since if the player hasn't accepted it and the time has run out, it is useless
    private bool EffectDone;

    #region Power up execution

    /// <summary>
    /// Applies the power up. In this case, it increases the tap reward
    /// </summary>
    public override void ApplyEffect()
    {
        if (OpenConfirmationPanel)
        {
            HUDManager.SINGLETON.OpenReadySkipPanel(this.Duration, this.ModifierValue);
            // Duration is zeroed so the effect times out at once while the panel decides; the
            // original duration goes to the panel.
            Duration = 0;
            // Marks that nothing was applied, so ResetEffect won't undo an effect that never
            // started.
            EffectDone = false;
        }
        else
        {
            LevelManager.SINGLETON.StartTapMultiplier(this.Duration, this.ModifierValue);
            EffectDone = true;
        }
        // The flag is always set back to true, so skipping the panel works for one call only.
        OpenConfirmationPanel = true;
        if (AvatarComment) LevelManager.SINGLETON.BubbleController.ThrowGoodSpeech();
    }

    /// <summary>
    /// Resets the multiplier back to 1
    /// </summary>
    public override void ResetEffect()
    {
        // Only undoes the multiplier when it was really started.
        if (EffectDone)
        {
            // DronDisabled is cleared only during a special delivery.
            if (LevelManager.SINGLETON.SpecialDelivery)
                LevelManager.SINGLETON.DronDisabled = false;
            LevelManager.SINGLETON.FinishTapMultiplier();
            HUDManager.SINGLETON.UpdateShopPanel();
        }
    }

    #endregion
}
