/*
 * Represents large amounts as a float mantissa plus a thousands level with a suffix (k, m, b and
 * so on), so very wide ranges fit in one float. Constructors and arithmetic operators end in
 * AdjustValues, which keeps the mantissa in [1, 1000) where the level allows. The text properties
 * format the mantissa and append the level's suffix, and the string constructor reads the "amount
 * suffix" form back. Equality and ordering compare the level and mantissa fields directly, so they
 * depend on both operands being normalized.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Money
{  
    /// <summary>
    /// Suffix for each level, indexed by the enum's integer value. Parse matches these exactly and
    /// case-sensitively, and the empty first entry means level None shows no suffix.
    /// </summary>
    public static readonly List<string> QUANTITY_LEVEL_STRING = new List<string>() { string.Empty, "k", "m", "b", "t", "q", "qu", "sx", "sp", "oc" };    
    /// <summary>
    /// Each level is a factor of 1000 above the one before it; AdjustValues never raises the level
    /// past Oc.
    /// </summary>
    private enum QuantityLevel { None=0, K, M, B, T, Q, Qu, Sx, Sp, Oc};
    [SerializeField]
    private float _currentValue = 0;
    [SerializeField]
    private QuantityLevel _currentLevel = QuantityLevel.None;

    public Money()
    {
        _currentValue = 0;
        _currentLevel = QuantityLevel.None;
    }

    /// <summary>
    /// Copies both fields without renormalizing, so the copy matches the source exactly, even if
    /// the source was set through the public setters.
    /// </summary>
    public Money(Money a)
    {
        _currentValue = a._currentValue;
        _currentLevel = a._currentLevel;
    }

    /// <summary>
    /// The level is cast without a range check, and the pair is then renormalized: (1500, 1)
    /// becomes 1.5 at m, and (0.5, 2) becomes 500 at k.
    /// </summary>
    public Money(float value, int level)
    {
        _currentValue = value;
        _currentLevel = (QuantityLevel)level;
        AdjustValues();
    }

    public Money(float value, string level)
    {
        Parse(value, level);
    }

    /// <summary>
    /// Expects an amount and a suffix separated by whitespace, the form Value produces. "1.5 m"
    /// gives 1.5 m, and "5 " (Value at level None) splits into "5" and an empty suffix, giving 5.
    /// Any other part count leaves the amount at 0, and an unparsable amount becomes 0.
    /// </summary>
    public Money(string value)
    {
        string[] parameters = value.Split();

        if (parameters.Length == 2)
        {
            float amount = 0;
            float.TryParse(parameters[0], out amount);

            Parse(amount, parameters[1]);
        }        
    }

    /// <summary>
    /// Setting this or CurrentLevel does not call AdjustValues, so callers must keep the pair
    /// normalized for the comparison operators to order amounts by size.
    /// </summary>
    public float NumericValue
    {
        get
        {
            return this._currentValue;
        }
        set
        {
            this._currentValue = value;
        }
    }

    public int CurrentLevel
    {
        get
        {
            return (int)this._currentLevel;
        }
        set
        {
            this._currentLevel = (QuantityLevel)value;
        }
    }

    public string CurrentLevelName
    {
        get
        {
            return QUANTITY_LEVEL_STRING[(int)_currentLevel];
        }
    }

    /// <summary>
    /// Display form with a space before the suffix: 1234 at None shows "1234 " and 1.5 at k shows
    /// "1.50 k".
    /// </summary>
    public string Value
    {
        get
        {
            if (_currentLevel == QuantityLevel.None)
            {
                return _currentValue.ToString("F0") + " " + QUANTITY_LEVEL_STRING[(int)_currentLevel];
            }
            else
            {
                return _currentValue.ToString("F2") + " " + QUANTITY_LEVEL_STRING[(int)_currentLevel];
            }
        }
    }

    /// <summary>
    /// Compact form with no space and no trailing zeros: 1.50 k gives "1.5k", 12.0 m gives "12m"
    /// and 250.4 b gives "250b". Level None rounds to a whole number.
    /// </summary>
    public string ShortValue
    {
        get
        {
            if (_currentLevel == QuantityLevel.None)
            {
                return _currentValue.ToString("F0") + QUANTITY_LEVEL_STRING[(int)_currentLevel];
            }
            else
            {
                if (_currentValue < 10)
                {
                    // The order of the trims matters. Trimming zeros first turns "3.00" into "3."
                    // and then "3", while "3.10" becomes "3.1".
                    return _currentValue.ToString("F2").TrimEnd('0').TrimEnd('.') + QUANTITY_LEVEL_STRING[(int)_currentLevel];
                }
                else if (_currentValue < 100)
                {
                    return _currentValue.ToString("F1").TrimEnd('0').TrimEnd('.') + QUANTITY_LEVEL_STRING[(int)_currentLevel];
                }
                else
                {
                    return _currentValue.ToString("F0") + QUANTITY_LEVEL_STRING[(int)_currentLevel];
                }
            }
        }
    }

    /// <summary>
    /// Uses the float's default text, with no fixed rounding.
    /// </summary>
    public string PureValue
    {
        get
        {            
            return _currentValue.ToString() + " " + QUANTITY_LEVEL_STRING[(int)_currentLevel];
        }
    }

    /// <summary>
    /// If no suffix matches, _currentLevel keeps its earlier value (None for a new instance), so an
    /// unknown suffix reads the amount as a plain number.
    /// </summary>
    private void Parse(float value, string level)
    {
        _currentValue = value;
        bool founded = false;
        for (int i = 0; i < QUANTITY_LEVEL_STRING.Count && !founded; i++)
        {            
            if (level == QUANTITY_LEVEL_STRING[i])
            {              
                _currentLevel = (QuantityLevel)i;
                founded = true;
            }
        }
        AdjustValues();
    }

    /// <summary>
    /// The first loop moves small mantissas down a level, so 0.5 m becomes 500 k; a value below 1,
    /// including zero or a negative, keeps falling until None, so -0.5 k becomes -500. The second
    /// loop moves large mantissas up, so 2500 k becomes 2.5 m, stopping at Oc, where the mantissa
    /// is capped.
    /// </summary>
    private void AdjustValues()
    {
        while (_currentValue < 1 && _currentLevel > QuantityLevel.None)
        {
            _currentValue *= Mathf.Pow(10, 3);
            _currentLevel = _currentLevel - 1;
        }

        while (_currentValue >= 1000 && _currentLevel < QuantityLevel.Oc)
        {
            _currentValue = _currentValue / Mathf.Pow(10, 3);
            _currentLevel = _currentLevel + 1;
        }

        if(_currentLevel == QuantityLevel.Oc && _currentValue > 999.999f)
        {
            _currentValue = 999.999f;
        }
    }

    /// <summary>
    /// Rescales b into a's level, adds and renormalizes: 1.5 m + 500 k gives 1.5 + 500 × 10^-3 =
    /// 2.0 at m.
    /// </summary>
    public static Money operator +(Money a, Money b)
    {
        return new Money(a._currentValue + b._currentValue * Mathf.Pow(10, 3 * (b.CurrentLevel - a.CurrentLevel)), a.CurrentLevel);
    }

    public static Money operator +(Money a, float b)
    {
        // b is a plain amount at level None, so it is rescaled like any other Money.
        return a + (Money)b;
    }

    /// <summary>
    /// Uses the same rescaling as addition. A negative result falls to None: 1 k − 1.5 k = -0.5 at
    /// k, which becomes -500.
    /// </summary>
    public static Money operator -(Money a, Money b)
    {
        return new Money(a._currentValue - b._currentValue * Mathf.Pow(10, 3 * (b.CurrentLevel - a.CurrentLevel)), a.CurrentLevel);
    }

    public static Money operator -(Money a, float b)
    {
        return a - (Money)b;
    }

    /// <summary>
    /// Multiplies the mantissas and adds the levels, clamping the level to Oc, then renormalizes: 2
    /// k × 3 k gives 6 at m.
    /// </summary>
    public static Money operator *(Money a, Money b)
    {
        return new Money(a._currentValue * b._currentValue, Mathf.Clamp(a.CurrentLevel + b.CurrentLevel, 0, (int)QuantityLevel.Oc));
    }

    public static Money operator *(Money a, float b)
    {
        // The scalar keeps a's level; AdjustValues moves the level if the mantissa leaves [1,
        // 1000).
        return new Money(a._currentValue * b, a.CurrentLevel);
    }

    public static Money operator *(float a, Money b)
    {
        return new Money(b._currentValue * a, b.CurrentLevel);
    }

    /// <summary>
    /// Brings both operands to the lower of the two levels, divides to a plain ratio and
    /// renormalizes from None. For 3 m / 1.5 k, that gives 3000 / 1.5 = 2000, which becomes 2 k.
    /// </summary>
    public static Money operator /(Money a, Money b)
    {
        int minorLevel = a.CurrentLevel < b.CurrentLevel ? a.CurrentLevel : b.CurrentLevel;

        return new Money((a._currentValue * Mathf.Pow(10, 3 * (a.CurrentLevel - minorLevel))) / (b._currentValue * Mathf.Pow(10, 3 * (b.CurrentLevel - minorLevel))), 0);
    }

    public static Money operator /(Money a, float b)
    {
        return new Money(a._currentValue / b, a.CurrentLevel);
    }

    public static bool operator ==(Money a, Money b)
    {
        // Casting to object compares references and avoids calling this operator recursively; two
        // nulls are equal, and one null is not.
        if ((System.Object)a == null || (System.Object)b == null)
        {
            return (System.Object)a == (System.Object)b;
        }
        // Compares the fields exactly, so equal amounts match only when both sides are normalized
        // the same way.
        return a.CurrentLevel == b.CurrentLevel && a._currentValue == b._currentValue;
    }

    public static bool operator !=(Money a, Money b)
    {
        return !(a == b);
    }

    /// <summary>
    /// Compares levels first and mantissas only within the same level, which orders amounts by size
    /// only when both sides are normalized.
    /// </summary>
    public static bool operator >(Money a, Money b)
    {
        if (a.CurrentLevel == b.CurrentLevel)
        {
            return a._currentValue > b._currentValue;
        }
        return a.CurrentLevel > b.CurrentLevel;
    }

    public static bool operator <(Money a, Money b)
    {
        if (a.CurrentLevel == b.CurrentLevel)
        {
            return a._currentValue < b._currentValue;
        }
        return a.CurrentLevel < b.CurrentLevel;
    }

    /// <summary>
    /// When the levels differ, &gt;= and &lt;= use the strict level comparison.
    /// </summary>
    public static bool operator >=(Money a, Money b)
    {
        if (a.CurrentLevel == b.CurrentLevel)
        {
            return a._currentValue >= b._currentValue;
        }
        return a.CurrentLevel > b.CurrentLevel;
    }

    public static bool operator <=(Money a, Money b)
    {
        if (a.CurrentLevel == b.CurrentLevel)
        {
            return a._currentValue <= b._currentValue;
        }
        return a.CurrentLevel < b.CurrentLevel;
    }

    public static implicit operator String(Money a)
    {
        return a.Value;
    }

    /// <summary>
    /// Treats a float as a plain amount and normalizes it, so 2500 becomes 2.5 k.
    /// </summary>
    public static implicit operator Money(float a)
    {
        return new Money(a, 0);
    }

    public override int GetHashCode()
    {
        return (_currentValue * Mathf.Pow(10, _currentValue)).GetHashCode();
    }

    /// <summary>
    /// Uses the same field rule as ==, and any object that is not a Money is unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        Money o = obj as Money;
        if ((System.Object)o == null)
        {
            return false;
        }

        return (int)_currentLevel == o.CurrentLevel && _currentValue == o._currentValue;        
    }
    public override string ToString()
    {
        return Value;
    }
}//Class
