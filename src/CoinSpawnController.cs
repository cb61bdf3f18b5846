using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the flying coins, bills and bucks that carry money to the header, reusing finished ones.
/// Money is only added when a coin arrives, so CoinsOnGameplay counts the money coins in flight.
/// </summary>
public class CoinSpawnController : MonoBehaviour
{
    public GameObject CoinPrefab;
    public GameObject BigCoinPrefab;
    public GameObject PremiumPrefab;
    public GameObject CasinoPrefab;
    // Small coins leave in a random upward direction, up to this sideways spread.
    public float DirectionSpread = 0.5f;

    public Transform Destination;
    public Transform PremiumDestination;

    private int _coinsOnGameplay;
    private List<SpawnedMoney> _coins = new List<SpawnedMoney>();
    private List<SpawnedMoney> _bigCoins = new List<SpawnedMoney>();
    private List<SpawnedPremium> _premiumCoins = new List<SpawnedPremium>();
    private List<InterfaceV2.SpawnedCasino> _casinoCoins = new List<InterfaceV2.SpawnedCasino>();

    public int CoinsOnGameplay
    {
        get { return _coinsOnGameplay; }
        set { _coinsOnGameplay = value; }
    }

    public void SpawnCoin(Money quantity, bool cancelIncrease, bool countForTask)
    {
        SpawnedMoney coin = Get(_coins, CoinPrefab);
        _coinsOnGameplay++;
        coin.Initialize(quantity, RandomDirection(), Destination.position, cancelIncrease, countForTask);
    }

    public void SpawnBigCoin(Money quantity, Color labelColor, bool cancelIncrease, bool countForTask)
    {
        SpawnedMoney coin = Get(_bigCoins, BigCoinPrefab);
        _coinsOnGameplay++;
        coin.ChangeLabelColor(labelColor);
        coin.Initialize(quantity, Destination.position, cancelIncrease, countForTask);
    }

    public void SpawnBigCoinAtPosition(Vector3 position, Money quantity, Color labelColor, bool cancelIncrease, bool countForTask)
    {
        SpawnedMoney coin = Get(_bigCoins, BigCoinPrefab);
        coin.transform.position = position;
        _coinsOnGameplay++;
        coin.ChangeLabelColor(labelColor);
        coin.Initialize(quantity, Destination.position, cancelIncrease, countForTask);
    }

    public void SpawnPremiumCoin(int quantity, bool cancelIncrease, bool cancelDouble)
    {
        SpawnedPremium coin = Get(_premiumCoins, PremiumPrefab);
        coin.Initialize(quantity, RandomDirection(), PremiumDestination.position, cancelIncrease, cancelDouble);
    }

    /// <summary>
    /// Casino tickets only show their "+n" tween here; the tickets themselves are added by the
    /// caller.
    /// </summary>
    public void SpawnCasinoCoin(int quantity)
    {
        InterfaceV2.SpawnedCasino ticket = _casinoCoins.Find(t => !t.gameObject.activeSelf);
        if (ticket == null)
        {
            ticket = NGUITools.AddChild(gameObject, CasinoPrefab).GetComponent<InterfaceV2.SpawnedCasino>();
            _casinoCoins.Add(ticket);
        }
        ticket.Show(quantity, transform.position);
    }

    /// <summary>
    /// Stops every coin in flight; their money is not added.
    /// </summary>
    public void CancelAllCoins()
    {
        foreach (SpawnedMoney coin in _coins) { CancelMoney(coin); }
        foreach (SpawnedMoney coin in _bigCoins) { CancelMoney(coin); }
        foreach (SpawnedPremium coin in _premiumCoins) { coin.Cancel(); }
        foreach (InterfaceV2.SpawnedCasino ticket in _casinoCoins)
        {
            if (ticket.gameObject.activeSelf)
            {
                ticket.Finished();
            }
        }
    }

    private void CancelMoney(SpawnedMoney coin)
    {
        if (coin.IsActive)
        {
            coin.Cancel();
            _coinsOnGameplay--;
        }
    }

    /// <summary>
    /// A finished coin of the list, or a new one made from the prefab; it starts active at the
    /// spawner.
    /// </summary>
    private T Get<T>(List<T> pool, GameObject prefab) where T : SpawnedCoin
    {
        T coin = pool.Find(c => !c.IsActive && !c.gameObject.activeSelf);
        if (coin == null)
        {
            coin = NGUITools.AddChild(gameObject, prefab).GetComponent<T>();
            pool.Add(coin);
        }
        coin.gameObject.SetActive(true);
        coin.transform.localPosition = Vector3.zero;
        return coin;
    }

    private Vector2 RandomDirection()
    {
        return new Vector2(Random.Range(-DirectionSpread, DirectionSpread), 1f);
    }
}
