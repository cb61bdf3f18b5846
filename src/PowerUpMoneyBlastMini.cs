using UnityEngine;
using static Constants.GameplayInfo;

/// <summary>
/// Class containing the power up that increases the amount of money the user has, offering a lower value, but with a chance to drow nearly automatically
/// </summary>
[System.Serializable]
public class PowerUpMoneyBlastMini : PowerUpBase
{

    //Public variables
    public bool CancelIncrease;
    public bool CountForTask;

    #region Power up execution

    /// <summary>
    /// Applies the power up. In this case, it adds a specific amount of coins to the user bank, and avoids the beacon emition
    /// </summary>
    public override void ApplyEffect()
    {
        // Passes false as the last argument where the full money blast passes true.
        if (HasCustomPosition) LevelManager.SINGLETON.AddCurrentMoneyAtPosition(ModifierValue, CustomPosition, CancelIncrease, CountForTask, false);
        else LevelManager.SINGLETON.AddCurrentMoney(ModifierValue, CancelIncrease, CountForTask, false);
        if (!LevelManager.SINGLETON.SpecialDelivery) HUDManager.SINGLETON.PlayCoinParticles();
        // Uses its own sound id, not the full blast's CoinBlast.
        FXPlayer.SINGLETON.PlaySound((int)Constants.SoundInfo.AudioIndices.MiniCoinBlast);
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
