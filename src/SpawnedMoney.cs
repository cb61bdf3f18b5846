/*
 * A coin popup that credits money to LevelManager on arrival. Initialize stores the raw amount and
 * shows it as a signed short value. For gains that are not cancelled, the label includes CoinBonus
 * percent and MoneyDoubleMultiplier, while IncreaseMoney receives the raw amount.
 */
using UnityEngine;

public class SpawnedMoney : SpawnedCoin
{
    private Money _modifierMoney;
    private bool _countForTask;

    protected override void ReachedDestination()
    {
        base.ReachedDestination();
        // Zero or negative amounts are passed with cancelIncrease true and are not counted for
        // tasks, whatever flags Initialize received.
        if (_modifierMoney > (Money)0f)
        {
            LevelManager.SINGLETON.IncreaseMoney(_modifierMoney, _cancelIncrease, _countForTask);
        }
        else
        {
            LevelManager.SINGLETON.IncreaseMoney(_modifierMoney, true, false);
        }
        // Lowers the spawner's live-coin count once per arrival.
        HUDManager.SINGLETON.CoinSpawner.CoinsOnGameplay--;
    }

    public void Initialize(Money quantity, Vector3 destinationPosition, bool cancelIncrease, bool countForTask)
    {
        _countForTask = countForTask;
        _modifierMoney = quantity;
        // Negative amounts are negated for display so the text reads "-" plus the magnitude.
        if (quantity < (Money)0f)
        {
            InitializeBase("-" + (quantity * -1f).ShortValue, destinationPosition, cancelIncrease);
        }
        else
        {
            if (cancelIncrease)
            {
                InitializeBase("+" + quantity.ShortValue, destinationPosition, cancelIncrease);
            }
            else
            {
                // E.g. 100 with CoinBonus 20 and multiplier 2 shows (100 + 20) × 2 = 240.
                InitializeBase("+" + ((quantity + quantity * (LevelManager.SINGLETON.CoinBonus / 100f)) * LevelManager.SINGLETON.MoneyDoubleMultiplier).ShortValue, destinationPosition, cancelIncrease);
            }
        }
    }

    public void Initialize(Money quantity, Vector2 direction, Vector3 destinationPosition, bool cancelIncrease, bool countForTask)
    {
        _countForTask = countForTask;
        _modifierMoney = quantity;
        if (quantity < (Money)0f)
        {
            InitializeBase("-" + (quantity * -1f).ShortValue, direction, destinationPosition, cancelIncrease);
        }
        else
        {
            if (cancelIncrease)
            {
                InitializeBase("+" + quantity.ShortValue, direction, destinationPosition, cancelIncrease);
            }
            else
            {
                InitializeBase("+" + ((quantity + quantity * (LevelManager.SINGLETON.CoinBonus / 100f)) * LevelManager.SINGLETON.MoneyDoubleMultiplier).ShortValue, direction, destinationPosition, cancelIncrease);
            }
        }
    }
}
