using UnityEngine;
using static Constants.GameplayInfo;

/// <summary>
/// Class that contains the information regarding the power up that awards the player with premium coins that skip the unboxing process
/// </summary>
[System.Serializable]
public class PowerUpEarnUnboxedPremiumCoin : PowerUpBase
{

    #region Power up execution

    /// <summary>
    /// Applies the power up. In this case, it rewards the player with a certain amount of free premium coins
    /// </summary>
    public override void ApplyEffect()
    {
        // Truncated like the boxed variant; these coins are added directly instead of spawned.
        LevelManager.SINGLETON.AddUnboxedPremiumCoins((int)ModifierValue);
        FXPlayer.SINGLETON.PlaySound((int)Constants.SoundInfo.AudioIndices.UnboxPremium);
        if (AvatarComment) LevelManager.SINGLETON.BubbleController.ThrowGoodSpeech();
        // Skipped during a special delivery, as in the other reward power-ups.
        if (!LevelManager.SINGLETON.SpecialDelivery) HUDManager.SINGLETON.PlayBillParticles();
    }

    /// <summary>
    /// Nothing happens
    /// </summary>
    public override void ResetEffect()
    {
    }

    #endregion
}
