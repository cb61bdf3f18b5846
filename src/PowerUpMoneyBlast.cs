using UnityEngine;
using static Constants.GameplayInfo;

/// <summary>
/// Class containing the power up that increases the amount of money the user has
/// </summary>
[System.Serializable]
public class PowerUpMoneyBlast : PowerUpBase {

    //Public variables
    public bool CancelIncrease;
    /// <summary>
    /// Forwarded unchanged to LevelManager with the amount.
    /// </summary>
    public bool CountForTask;

    #region Power up execution

    /// <summary>
    /// Applies the power up. In this case, it adds a specific amount of coins to the user bank
    /// </summary>
    public override void ApplyEffect()
    {
        // The last argument true is the difference from the mini blast, which passes false.
        if (HasCustomPosition) LevelManager.SINGLETON.AddCurrentMoneyAtPosition(ModifierValue, CustomPosition, CancelIncrease, CountForTask, true);
        else LevelManager.SINGLETON.AddCurrentMoney(ModifierValue, CancelIncrease, CountForTask, true);
        if (!LevelManager.SINGLETON.SpecialDelivery) HUDManager.SINGLETON.PlayCoinParticles();
        FXPlayer.SINGLETON.PlaySound((int)Constants.SoundInfo.AudioIndices.CoinBlast);
        if (AvatarComment) LevelManager.SINGLETON.BubbleController.ThrowGoodSpeech();
    }

    /// <summary>
    /// Nothing happens, since money remains once it is granted
    /// </summary>
    public override void ResetEffect()
    {
    }

    #endregion
}
