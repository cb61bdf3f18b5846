using UnityEngine;

/// <summary>
/// Class that contains the information regarding the auto tap power up
/// </summary>
[System.Serializable]
public class PowerUpAutoTap : PowerUpBase {

    #region Power up execution

    /// <summary>
    /// Applies the power up. In this case, it enables auto tap and starts the appropiate effects
    /// </summary>
    public override void ApplyEffect()
    {
        // The multiplier is fixed at 30 here; ModifierValue only goes to the HUD call below.
        LevelManager.SINGLETON.TurboMiner = true;
        LevelManager.SINGLETON.TurboMineMultiplier = 30;

        HUDManager.SINGLETON.StartTurboMiner(Duration, ModifierValue);
    }

    /// <summary>
    /// Deactivates auto tap
    /// </summary>
    public override void ResetEffect()
    {
        // Restores the multiplier to 1, the neutral value, so taps return to normal earnings.
        LevelManager.SINGLETON.TurboMiner = false;
        LevelManager.SINGLETON.TurboMineMultiplier = 1;

        HUDManager.SINGLETON.UpdateShopPanel();
    }

    #endregion
}
