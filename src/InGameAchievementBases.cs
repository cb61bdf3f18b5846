/*
 * Data classes for in-game achievements. The base holds the type, sprite name, coin bonus, tier
 * count, a points list and the viewed and progress tiers, and each subclass adds lists of targets
 * such as reset counts, money, investments, tap speed, pick levels and room or tap limits. The
 * XmlInclude attributes let XmlSerializer write and read the subclasses through base references.
 * Dispose clears and then nulls the lists, with each override calling its base first, so one call
 * empties every list down the chain.
 */
using System.Collections.Generic;
using Constants;

/// <summary>
/// XmlSerializer handles a derived type behind a base reference only if that type is listed here,
/// so every new subclass needs its own XmlInclude.
/// </summary>
[System.Serializable]
[System.Xml.Serialization.XmlInclude(typeof(InGameAchievementGameReset))]
[System.Xml.Serialization.XmlInclude(typeof(InGameAchievementIntList))]
[System.Xml.Serialization.XmlInclude(typeof(InGameAchievementMoneyEarned))]
[System.Xml.Serialization.XmlInclude(typeof(InGameAchievementInvestments))]
[System.Xml.Serialization.XmlInclude(typeof(InGameAchievementTapSpeed))]
[System.Xml.Serialization.XmlInclude(typeof(InGameAchievementUpgradePickRoomLimit))]
[System.Xml.Serialization.XmlInclude(typeof(InGameAchievementUpgradePick))]
[System.Xml.Serialization.XmlInclude(typeof(InGameAchievementUpgradePickTapLimit))]
public class InGameAchievementBase : System.IDisposable
{
    [UnityEngine.SerializeField]
    public int CoinBonus;
    [UnityEngine.SerializeField]
    public int TierCount;
    [UnityEngine.SerializeField]
    public string SpriteName;
    /// <summary>
    /// Holds the list passed in as points; it is assigned, not copied, so Dispose also empties the
    /// caller's list.
    /// </summary>
    [UnityEngine.SerializeField]
    public List<int> Bucks;
    [UnityEngine.SerializeField]
    public Constants.AchievementInfo.InGameAchievementType Type;

    /// <summary>
    /// Neither tier counter is set by the constructor, so both begin at 0.
    /// </summary>
    public int TierProgress = 0;
    public int TierViewed = 0;

    public InGameAchievementBase(Constants.AchievementInfo.InGameAchievementType type, string spriteName, int coinBonus, int tierCount, List<int> points)
    {
        this.Type = type;
        this.CoinBonus = coinBonus;
        this.TierCount = tierCount;
        this.Bucks = points;
        this.SpriteName = spriteName;
    }

    /// <summary>
    /// Clear runs before the field is nulled, so any other holder of the same list sees it empty; a
    /// second call, or a null list given to the constructor, throws NullReferenceException here.
    /// </summary>
    public virtual void Dispose()
    {
        Bucks.Clear();
        Bucks = null;
    }
}

[System.Serializable]
public class InGameAchievementGameReset : InGameAchievementBase
{
    [UnityEngine.SerializeField]
    public List<int> GameResetCount;
    [UnityEngine.SerializeField]
    public List<float> PickTargetLevel;

    public InGameAchievementGameReset(Constants.AchievementInfo.InGameAchievementType type, string spriteName, int coinBonus, int tierCount, List<int> points, List<int> gameResetCount, List<float> pickTargetLevel)
        : base(type, spriteName, coinBonus, tierCount, points)
    {
        this.GameResetCount = gameResetCount;
        this.PickTargetLevel = pickTargetLevel;
    }

    public override void Dispose()
    {
        // The base runs first, so Bucks is emptied before this class's own lists.
        base.Dispose();

        GameResetCount.Clear();
        PickTargetLevel.Clear();
        GameResetCount = null;
        PickTargetLevel = null;
    }
}

[System.Serializable]
public class InGameAchievementIntList : InGameAchievementBase
{
    [UnityEngine.SerializeField]
    public List<int> Values;

    public InGameAchievementIntList(Constants.AchievementInfo.InGameAchievementType type, string spriteName, int coinBonus, int tierCount, List<int> points, List<int> values)
        : base(type, spriteName, coinBonus, tierCount, points)
    {
        // Kept by reference like the base list, so Dispose clears the caller's list too.
        this.Values = values;
    }

    public override void Dispose()
    {
        base.Dispose();

        Values.Clear();
        Values = null;
    }
}

[System.Serializable]
public class InGameAchievementMoneyEarned : InGameAchievementBase
{
    [UnityEngine.SerializeField]
    public List<Money> TargetMoney;

    public InGameAchievementMoneyEarned(Constants.AchievementInfo.InGameAchievementType type, string spriteName, int coinBonus, int tierCount, List<int> points, List<Money> targetMoney)
        : base(type, spriteName, coinBonus, tierCount, points)
    {
        // TargetMoney is stored as given, and the Money items inside it are not disposed, only
        // removed from the list.
        this.TargetMoney = targetMoney;
    }

    public override void Dispose()
    {
        base.Dispose();

        TargetMoney.Clear();
        TargetMoney = null;
    }
}
[System.Serializable]
public class InGameAchievementInvestments : InGameAchievementBase
{
    [UnityEngine.SerializeField]
    public List<int> InvestmentID;
    [UnityEngine.SerializeField]
    public List<int> Values;

    public InGameAchievementInvestments(Constants.AchievementInfo.InGameAchievementType type, string spriteName, int coinBonus, int tierCount, List<int> points, List<int> investmentID, List<int> values)
        : base(type, spriteName, coinBonus, tierCount, points)
    {
        // Both lists are stored by reference, and Dispose clears each of them.
        this.InvestmentID = investmentID;
        this.Values = values;
    }

    public override void Dispose()
    {
        base.Dispose();

        InvestmentID.Clear();
        Values.Clear();
        InvestmentID = null;
        Values = null;
    }
}

[System.Serializable]
public class InGameAchievementTapSpeed : InGameAchievementBase
{
    [UnityEngine.SerializeField]
    public List<int> TapCount;
    [UnityEngine.SerializeField]
    public List<float> Seconds;

    public InGameAchievementTapSpeed(Constants.AchievementInfo.InGameAchievementType type, string spriteName, int coinBonus, int tierCount, List<int> points,
        List<int> tapCount, List<float> seconds)
        : base(type, spriteName, coinBonus, tierCount, points)
    {
        // Tap counts and seconds are stored as separate lists, and Dispose clears both after the
        // base list.
        this.TapCount = tapCount;
        this.Seconds = seconds;
    }

    public override void Dispose()
    {
        base.Dispose();

        TapCount.Clear();
        Seconds.Clear();
        TapCount = null;
        Seconds = null;
    }
}

[System.Serializable]
public class InGameAchievementUpgradePick : InGameAchievementBase
{
    [UnityEngine.SerializeField]
    public List<float> PickTargetLevel;

    public InGameAchievementUpgradePick(Constants.AchievementInfo.InGameAchievementType type, string spriteName, int coinBonus, int tierCount, List<int> points, List<float> pickTargetLevel)
        : base(type, spriteName, coinBonus, tierCount, points)
    {
        // Both subclasses below pass pickTargetLevel through this constructor, so they share this
        // field and its cleanup.
        this.PickTargetLevel = pickTargetLevel;
    }

    public override void Dispose()
    {
        base.Dispose();

        PickTargetLevel.Clear();
        PickTargetLevel = null;
    }
}

[System.Serializable]
public class InGameAchievementUpgradePickRoomLimit : InGameAchievementUpgradePick
{
    [UnityEngine.SerializeField]
    public List<int> RoomLevel;
    [UnityEngine.SerializeField]
    public List<bool> RoomExit;

    public InGameAchievementUpgradePickRoomLimit(Constants.AchievementInfo.InGameAchievementType type, string spriteName, int coinBonus, int tierCount, List<int> points, List<float> pickTargetLevel, List<int> roomLevel, List<bool> roomExit)
        : base(type, spriteName, coinBonus, tierCount, points, pickTargetLevel)
    {
        this.RoomLevel = roomLevel;
        this.RoomExit = roomExit;
    }

    public override void Dispose()
    {
        // Calling base first empties Bucks and PickTargetLevel before the room lists are touched.
        base.Dispose();

        RoomLevel.Clear();
        RoomExit.Clear();
        RoomLevel = null;
        RoomExit = null;
    }
}

[System.Serializable]
public class InGameAchievementUpgradePickTapLimit : InGameAchievementUpgradePick
{
    [UnityEngine.SerializeField]
    public List<int> TapLimitCount;

    public InGameAchievementUpgradePickTapLimit(Constants.AchievementInfo.InGameAchievementType type, string spriteName, int coinBonus, int tierCount, List<int> points, List<float> pickTargetLevel, List<int> tapLimitCount)
        : base(type, spriteName, coinBonus, tierCount, points, pickTargetLevel)
    {
        this.TapLimitCount = tapLimitCount;
    }

    public override void Dispose()
    {
        // Goes through UpgradePick's Dispose, which itself calls the base class first.
        base.Dispose();

        TapLimitCount.Clear();
        TapLimitCount = null;
    }
}
