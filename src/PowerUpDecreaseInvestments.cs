using static Constants.GameplayInfo;
using UnityEngine;

/// <summary>
/// Class containing the power up that diminishes the earning rate per second
/// </summary>
[System.Serializable]
public class PowerUpDecreaseInvestments : PowerUpBase
{

	#region Power up execution
    
    /// <summary>
    /// Applies the power up. In this case, it diminishes the money gain per second
    /// </summary>
    public override void ApplyEffect()
    { 
        // ModifierValue is expected to be below 1 for a decrease, e.g. 0.5 halves earnings per
        // second; the same call with a value above 1 is the increase power-up.
        InvestmentsManager.SINGLETON.MultiplyTotalMoneyAmount(ModifierValue);
        HUDManager.SINGLETON.DrawPowerUpRemainingTime(PowerUpTypes.DecreaseInvestment, Duration, ModifierValue);
        FXPlayer.SINGLETON.PlaySound((int)Constants.SoundInfo.AudioIndices.BadSound);

        if (AvatarComment) LevelManager.SINGLETON.BubbleController.ThrowBadSpeech();
    }

    /// <summary>
    /// Resets the multiplier to one
    /// </summary>
    public override void ResetEffect()
    {
        // Passing 1 restores the normal earning rate.
        InvestmentsManager.SINGLETON.MultiplyTotalMoneyAmount(1);
    }

    #endregion
}
