using UnityEngine;
using static Constants.GameplayInfo;

/// <summary>
/// Class containing the power up that removes the last investment bought 
/// </summary>
[System.Serializable]
public class PowerUpLoseInvestment : PowerUpBase
{
    #region Power up execution
    
    /// <summary>
    /// Applies The power up. In this case, it removes the last bought investment, and updates any panels that may be open to reflect the removal
    /// </summary>
    public override void ApplyEffect()
    {
        // Permanent; ResetEffect does nothing to restore the investment.
        InvestmentsManager.SINGLETON.LoseLastInvestment();
        // Only an open panel is refreshed; a closed one reads fresh values when opened.
        if (HUDManager.SINGLETON.InvestmentsPanel.IsOpen()) HUDManager.SINGLETON.InvestmentsPanel.UpdateValues();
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
