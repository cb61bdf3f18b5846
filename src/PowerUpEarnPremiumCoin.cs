using UnityEngine;
using static Constants.GameplayInfo;

/// <summary>
/// Class that contains the information regarding the power up that awards the player with premium coins
/// </summary>
[System.Serializable]
public class PowerUpEarnPremiumCoin : PowerUpBase
{

	#region Power up execution
    
    /// <summary>
    /// Applies the power up. In this case, it spawns the proper amount of premium coins
    /// </summary>
    public override void ApplyEffect()
    {
        // ModifierValue is truncated, so 2.9 spawns 2 coins.
        LevelManager.SINGLETON.SpawnPremiumCoin((int)ModifierValue);
        FXPlayer.SINGLETON.PlaySound((int)Constants.SoundInfo.AudioIndices.UnboxPremium);
        if (AvatarComment) LevelManager.SINGLETON.BubbleController.ThrowGoodSpeech();
        // Bill particles are skipped during a special delivery.
        if(!LevelManager.SINGLETON.SpecialDelivery)HUDManager.SINGLETON.PlayBillParticles();
    }

    /// <summary>
    /// Nothing happens
    /// </summary>
    public override void ResetEffect()
    {
    }

    #endregion
}
