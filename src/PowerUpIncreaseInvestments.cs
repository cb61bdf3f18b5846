using static Constants.GameplayInfo;
using UnityEngine;

/// <summary>
/// Class containing the information regarding the power up that increments the earnings per second
/// </summary>
[System.Serializable]
public class PowerUpIncreaseInvestments : PowerUpBase
{
    #region Power up execution

    /// <summary>
    /// Applies the power up. In this case it increases the money earning per second, based on the desired multiplier
    /// </summary>
    public override void ApplyEffect()
    {
        // ModifierValue above 1 speeds earnings, e.g. 2 doubles money per second until ResetEffect
        // sets it back to 1.
        InvestmentsManager.SINGLETON.MultiplyTotalMoneyAmount(ModifierValue);
        HUDManager.SINGLETON.DrawPowerUpRemainingTime(PowerUpTypes.IncreaseInvestment, Duration, ModifierValue);

        FXPlayer.SINGLETON.PlaySound((int)Constants.SoundInfo.AudioIndices.CoinBlast);

        if (AvatarComment) LevelManager.SINGLETON.BubbleController.ThrowGoodSpeech();
    }

    /// <summary>
    /// Resets the modifier
    /// </summary>
    public override void ResetEffect()
    {
        InvestmentsManager.SINGLETON.MultiplyTotalMoneyAmount(1);
        // Refreshes the shop once the boost ends.
        HUDManager.SINGLETON.UpdateShopPanel();
    }

    #endregion
}
