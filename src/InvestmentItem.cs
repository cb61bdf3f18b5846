/*
 * Holds one investment's owned quantity, price and offline-income settings, and is serializable
 * for the inspector. Setting CurrentQuantity or calling Initialize recomputes the price as
 * InitialPrice compounded by 1.3 per owned unit. Offline income is IncrementPerUnit per unit per
 * second, scaled by the current level's percentage and capped at OfflineBaseTime seconds after
 * LastDateActive.
 */
using UnityEngine;
using System;

[System.Serializable]
public class InvestmentItem : IDisposable
{
    public float OfflineBaseTime;

    private int _currentQuantity;
    private Money _price;
    private DateTime _lastDateActive = new DateTime();
    private int _currentOfflineIncomeLevel;

    public Money IncrementPerUnit;
    public Money InitialPrice;
    public int OfflinePremiumPrice;

    [HideInInspector]
    public int[] OfflinePercent = { 0, 20, 40, 60, 80, 100 };

    public InvestmentItem()
    {
        //Nothing
    }

    public InvestmentItem(Money moneyPerUnit, Money initialPrice, int offlinePremiumPrice, float offlineBaseTime)
    {
        this.IncrementPerUnit = moneyPerUnit;
        this.InitialPrice = initialPrice;
        this.OfflinePremiumPrice = offlinePremiumPrice;
        this.OfflineBaseTime = offlineBaseTime;
    }

    public int CurrentQuantity
    {
        get { return _currentQuantity; }
        set
        {
            _currentQuantity = value;
            this.RecalculatePrice();
        }
    }

    public Money Price
    {
        get { return _price; }
    }

    public int CurrentOfflineIncomeLevel
    {
        get { return _currentOfflineIncomeLevel; }
        set
        {
            _currentOfflineIncomeLevel = value;
        }
    }

    public DateTime LastDateActive
    {
        get { return _lastDateActive; }
        set
        {
            _lastDateActive = value;
        }
    }

    public float OfflineIncomeMaxSecondTime
    {
        get
        {
            // Reports no offline window while nothing is owned.
            return (_currentQuantity <= 0) ? 0 : OfflineBaseTime;
        }
    }

    public float OfflineIncomeBaseTime
    {
        get
        {
            return OfflineBaseTime;
        }
    }

    public float OfflineIncomeMinutesBaseTime
    {
        get
        {
            return OfflineBaseTime / 60;
        }
    }

    public void Initialize(int CurrentQuantity)
    {
        this._currentQuantity = CurrentQuantity;
        RecalculatePrice();
    }


    /// <summary>
    /// Compounds 30% per unit: InitialPrice 100 with quantity 2 gives 100 × 1.3 × 1.3 = 169.
    /// </summary>
    public void RecalculatePrice()
    {
        _price = InitialPrice;
        for (int i = 0; i < _currentQuantity; i++)
        {
            _price *= 1.3f;
        }
    }


    /// <summary>
    /// Elapsed time beyond OfflineBaseTime, or a day or more, is capped at OfflineBaseTime seconds,
    /// since minutesBaseTime × 60 equals OfflineBaseTime. E.g. base 3600, 10 units at 2 per second,
    /// level 5: 2 × 10 × 3600 × 1 = 72000. After only 30 minutes the result would be 2 × 10 × 1800
    /// = 36000.
    /// </summary>
    public Money CalculateOfflineIncome()
    {
        TimeSpan deltaTime = DateTime.Now - _lastDateActive;
        float minutesBaseTime = OfflineBaseTime / 60;
        float percentValueTemp = OfflinePercent[_currentOfflineIncomeLevel] / 100f;
        if ((deltaTime.TotalMinutes > minutesBaseTime) || deltaTime.Days >= 1)
        {
            return IncrementPerUnit * _currentQuantity * minutesBaseTime * 60 * percentValueTemp;
        }
        return IncrementPerUnit * _currentQuantity * ((float)deltaTime.TotalMilliseconds * 0.001f) * percentValueTemp;
    }

    public Money CalculateMaxOfflineIncomePerSecond()
    {
        float percentValueTemp = OfflinePercent[_currentOfflineIncomeLevel] / 100f;
        return IncrementPerUnit * _currentQuantity * percentValueTemp;
    }

    public void Dispose()
    {
        _price = null;
    }
}
