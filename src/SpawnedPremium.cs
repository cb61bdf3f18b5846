/*
 * A coin popup for premium currency that grants _modifierValue through AddPremiumCoin when it
 * reaches its target.
 */
using UnityEngine;

public class SpawnedPremium : SpawnedCoin
{
    private int _modifierValue;

    protected override void ReachedDestination()
    {
        base.ReachedDestination();
        LevelManager.SINGLETON.AddPremiumCoin(_modifierValue, true, !_cancelIncrease);
    }

    /// <summary>
    /// With cancelIncrease the label shows the plain quantity but 0 is granted; otherwise the label
    /// shows the quantity times PremiumDoubleMultiplier.
    /// </summary>
    public void Initialize(int quantity, Vector3 destinationPosition, bool cancelIncrease = false)
    {
        _modifierValue = cancelIncrease ? 0 : quantity;
        InitializeBase("+" + (cancelIncrease ? quantity : quantity * LevelManager.SINGLETON.PremiumDoubleMultiplier).ToString(), destinationPosition, cancelIncrease);
    }

    /// <summary>
    /// Here cancelDouble alone controls the label's doubling, while cancelIncrease still sets the
    /// grant to 0.
    /// </summary>
    public void Initialize(int quantity, Vector2 direction, Vector3 destinationPosition, bool cancelIncrease = false, bool cancelDouble = false)
    {
        _modifierValue = cancelIncrease ? 0 : quantity;
        InitializeBase("+" + (cancelDouble ? quantity : quantity * LevelManager.SINGLETON.PremiumDoubleMultiplier).ToString(), direction, destinationPosition, cancelIncrease);
    }
}
