using UnityEngine;
using static Constants.GameplayInfo;

/// <summary>
/// Class that contains the information regarding the money diminishing power up
/// </summary>
[System.Serializable]
public class PowerUpDecreaseMoney : PowerUpBase
{
    #region Power up execution

    /// <summary>
    /// Applies the power up. In this case, it immediately reduces the money
    /// </summary>
    public override void ApplyEffect()
    {
        // One-shot loss; nothing is restored later, so ResetEffect is empty.
        LevelManager.SINGLETON.SubstractCurrentMoney(ModifierValue);
        FXPlayer.SINGLETON.PlaySound((int)Constants.SoundInfo.AudioIndices.BadSound);
        if (AvatarComment) LevelManager.SINGLETON.BubbleController.ThrowBadSpeech();
    }

    /// <summary>
    /// Nothing happens
    /// </summary>
    public override void ResetEffect()
    {
    }

    #endregion
}
