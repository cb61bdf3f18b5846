/*
 * Tracks how many units of each investment the player owns, works out the per-second income they
 * give and pays it out through a coroutine that ticks about once a second. Counts live in
 * GameValues.InvestmentsInfo.InvList, and every method that changes them calls
 * CalculateAutomaticMoneyIncrement so the cached totals stay current. SaveSettings and
 * LoadSettings copy counts, offline-income levels and dates between that list and the
 * ProfileServer progress data, index by index. The collector coroutine is started, stopped and
 * restarted through two shared flags: a stop request and a running marker.
 */
using System;
using System.Collections;
using UnityEngine;

public class InvestmentsManager : MonoBehaviour
{
    private static InvestmentsManager _instance = null;

    public UIAtlas InvestmentsNGUIAtlas;

    public string InvestmentTitleTerm;

    /// <summary>
    /// Stop request read by the collector loop only after each payout; setting it never interrupts
    /// a wait in progress.
    /// </summary>
    private bool _stopAutomaticMoneyRecollect;

    /// <summary>
    /// Set when the collector coroutine begins and cleared when it exits; the reboot coroutine
    /// polls it to know the old loop has ended.
    /// </summary>
    private bool _isRunningAutomaticRecollect;

    private Money _automaticTotalAmount = 0f;

    /// <summary>
    /// Plain sum of quantity times IncrementPerUnit, kept before the reset bonus, coin bonus and
    /// modifier are applied.
    /// </summary>
    private Money _baseTotalAmount = 0f;

    /// <summary>
    /// Starts at 1, so totals are unchanged until MultiplyTotalMoneyAmount stores another factor;
    /// the factor stays in effect for every later recalculation.
    /// </summary>
    private float _modifierValue = 1f;

    /// <summary>
    /// Only LoadSettings assigns this, so GatherOfflineIncomes decides whether to restart the
    /// collector from the state at the last load.
    /// </summary>
    private bool _zeroEarnings = true;

    public static InvestmentsManager SINGLETON
    {
        get
        {
            return InvestmentsManager._instance;
        }
    }

    public Money AutomaticTotalAmount
    {
        get
        {
            return this._automaticTotalAmount;
        }
    }

    public Money BaseTotalAmount
    {
        get
        {
            return this._baseTotalAmount;
        }
    }

    /// <summary>
    /// Scans from the end to find the highest index with at least one unit owned. When nothing is
    /// owned it returns 0, the same result as owning only index 0.
    /// </summary>
    public int LastInnvestmentID
    {
        get
        {
            for (int i = GameValues.InvestmentsInfo.InvList.Count - 1; i >= 0; i--)
            {
                if (GameValues.InvestmentsInfo.InvList[i].CurrentQuantity > 0)
                {
                    return i;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// Same scan as LastInnvestmentID, but returns -1 when nothing is owned, so callers can tell
    /// that case apart.
    /// </summary>
    public int LastInnvestmentIDWithError
    {
        get
        {
            for (int i = GameValues.InvestmentsInfo.InvList.Count - 1; i >= 0; i--)
            {
                if (GameValues.InvestmentsInfo.InvList[i].CurrentQuantity > 0)
                {
                    return i;
                }
            }
            return -1;
        }
    }

    public int TotalInvestmentQuantity
    {
        get
        {
            int total = 0;
            for (int i = 0; i < GameValues.InvestmentsInfo.InvList.Count; i++)
            {
                total += GameValues.InvestmentsInfo.InvList[i].CurrentQuantity;
            }
            return total;
        }
    }

    /// <summary>
    /// Largest single count in the list; 0 when the list is empty or nothing is owned.
    /// </summary>
    public int HighestInvestmentQuantity
    {
        get
        {
            int result = 0;
            for (int i = 0; i < GameValues.InvestmentsInfo.InvList.Count; i++)
            {
                if (GameValues.InvestmentsInfo.InvList[i].CurrentQuantity > result)
                {
                    result = GameValues.InvestmentsInfo.InvList[i].CurrentQuantity;
                }
            }
            return result;
        }
    }

    public InvestmentItem GetInvestmentItem(int InvestmentID)
    {
        return GameValues.InvestmentsInfo.InvList[InvestmentID];
    }

    /// <summary>
    /// Checks that every investment unlocked by the current paywall level is owned at least once.
    /// The range starts at the previous level's PreviousUnlockedInversion, or at 0 on level 0, and
    /// ends just before this level's value. An empty range leaves the result true.
    /// </summary>
    public bool HasBoughtPaywallInvestments()
    {
        bool result = true;
        int gameLevel = (int)InterfaceV2.PaywallManager.SINGLETON.CurrentLevel;
        int firstInvestment = (gameLevel == 0) ? 0 : GameValues.PaywallInfo.Data[gameLevel - 1].PreviousUnlockedInversion;
        int previousUnlockedInversion = GameValues.PaywallInfo.Data[gameLevel].PreviousUnlockedInversion;
        for (int i = firstInvestment; i < previousUnlockedInversion; i++)
        {
            result &= (GameValues.InvestmentsInfo.InvList[i].CurrentQuantity >= 1);
        }
        return result;
    }

    /// <summary>
    /// True as soon as any item from index start onward has at least quantity units. A start equal
    /// to Count skips the loop and gives false.
    /// </summary>
    public bool CheckInvestmentsItemAboveLevel(int quantity, int start = 0)
    {
        if (start > GameValues.InvestmentsInfo.InvList.Count)
        {
            return false;
        }
        for (int i = start; i < GameValues.InvestmentsInfo.InvList.Count; i++)
        {
            if (GameValues.InvestmentsInfo.InvList[i].CurrentQuantity >= quantity)
            {
                return true;
            }
        }
        return false;
    }

    private void Awake()
    {
        // The first instance becomes the shared one; any later copy destroys its whole GameObject.
        if (InvestmentsManager._instance == null)
        {
            InvestmentsManager._instance = this;
        }
        else
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }

    /// <summary>
    /// Rebuilds both totals from scratch. Example: counts 2 and 1 with increments 5 and 10 give a
    /// base of 20; a reset bonus of 0.5 makes 30; a CoinBonus of 10 adds 10% for 33; a modifier of
    /// 2 gives 66, while the base stays 20.
    /// </summary>
    public void CalculateAutomaticMoneyIncrement()
    {
        this._automaticTotalAmount = 0f;
        for (int i = 0; i < GameValues.InvestmentsInfo.InvList.Count; i++)
        {
            this._automaticTotalAmount += GameValues.InvestmentsInfo.InvList[i].CurrentQuantity * GameValues.InvestmentsInfo.InvList[i].IncrementPerUnit;
        }
        this._baseTotalAmount = this._automaticTotalAmount;
        // When the sum is zero the bonuses and modifier are skipped, so the total stays zero. A
        // CoinBonus of zero or less counts as no bonus.
        if (this._automaticTotalAmount > 0f)
        {
            float resetBonus = PlayerPrefs.GetFloat("ResetBonus", 0f);
            this._automaticTotalAmount += this._automaticTotalAmount * resetBonus;
            this._automaticTotalAmount += this._automaticTotalAmount * ((LevelManager.SINGLETON.CoinBonus <= 0f) ? 0f : (LevelManager.SINGLETON.CoinBonus / 100f));
            this._automaticTotalAmount *= this._modifierValue;
        }
    }

    public void MultiplyTotalMoneyAmount(float ModifierValue)
    {
        this._modifierValue = ModifierValue;
        this.CalculateAutomaticMoneyIncrement();
    }

    /// <summary>
    /// Removes one unit from the highest owned investment. When nothing is owned, index 0 has a
    /// count of 0 and the check skips the decrement and the stats and achievement updates. Totals
    /// are recalculated in either case.
    /// </summary>
    public void LoseLastInvestment()
    {
        int lastInnvestmentID = this.LastInnvestmentID;
        if (GameValues.InvestmentsInfo.InvList[lastInnvestmentID].CurrentQuantity > 0)
        {
            GameValues.InvestmentsInfo.InvList[lastInnvestmentID].CurrentQuantity--;
            ProfileServer.SINGLETON.GameProgressInfo.StatsUserSettings.LostInvestmentCount++;
            InGameAchievementManager.SINGLETON.InvestmentLost();
        }
        this.CalculateAutomaticMoneyIncrement();
    }

    /// <summary>
    /// Index 0 keeps one unit at offline level 1, and every other item is zeroed. The collector
    /// coroutine is left running as it was.
    /// </summary>
    public void ResetAllInvestments()
    {
        for (int i = 0; i < GameValues.InvestmentsInfo.InvList.Count; i++)
        {
            if (i != 0)
            {
                GameValues.InvestmentsInfo.InvList[i].CurrentQuantity = 0;
                GameValues.InvestmentsInfo.InvList[i].CurrentOfflineIncomeLevel = 0;
            }
            else
            {
                GameValues.InvestmentsInfo.InvList[i].CurrentQuantity = 1;
                GameValues.InvestmentsInfo.InvList[i].CurrentOfflineIncomeLevel = 1;
            }
        }
        this.CalculateAutomaticMoneyIncrement();
    }

    public void BuyInvestment(int ID)
    {
        // A first purchase raises the offline-income level from 0 to 1, so the item can earn
        // offline income.
        if (GameValues.InvestmentsInfo.InvList[ID].CurrentOfflineIncomeLevel == 0)
        {
            GameValues.InvestmentsInfo.InvList[ID].CurrentOfflineIncomeLevel = 1;
        }
        GameValues.InvestmentsInfo.InvList[ID].CurrentQuantity++;
        // Totals are recalculated before task and achievement listeners are told, so they see the
        // new income.
        this.CalculateAutomaticMoneyIncrement();
        TaskManager.SINGLETON.InvestmentIncreased(ID);
        InGameAchievementManager.SINGLETON.InvestmentIncreased(ID);
        // The collector is not started during the tutorial; LoadSettings or a later purchase
        // outside it starts it.
        if (!this._isRunningAutomaticRecollect && !LevelManager.SINGLETON.IsTutorial)
        {
            this.LaunchAutomaticMoneyCollector();
        }
    }

    /// <summary>
    /// LastDate is always set to now. The per-investment dates are refreshed only when
    /// RecolectedIncomeMoney is true, so otherwise the saved dates keep measuring offline time from
    /// the last collection.
    /// </summary>
    public void SaveSettings()
    {
        bool recolectedIncomeMoney = LevelManager.SINGLETON.RecolectedIncomeMoney;
        ProfileServer.SINGLETON.GameProgressInfo.InvestmentsSettings.LastDate = DateTime.Now;
        for (int i = 0; i < GameValues.InvestmentsInfo.InvList.Count; i++)
        {
            ProfileServer.SINGLETON.GameProgressInfo.InvestmentsSettings.InvestmentsInfo[i] = GameValues.InvestmentsInfo.InvList[i].CurrentQuantity;
            ProfileServer.SINGLETON.GameProgressInfo.InvestmentsSettings.InvestmentsLevel[i] = GameValues.InvestmentsInfo.InvList[i].CurrentOfflineIncomeLevel;
            if (recolectedIncomeMoney)
            {
                ProfileServer.SINGLETON.GameProgressInfo.InvestmentsSettings.InvestmentsDate[i] = DateTime.Now;
            }
        }
    }

    public void LoadSettings()
    {
        this._zeroEarnings = true;
        for (int i = 0; i < GameValues.InvestmentsInfo.InvList.Count; i++)
        {
            // Initialize receives the saved count, and the level and last active date are then
            // written over it from the saved arrays.
            GameValues.InvestmentsInfo.InvList[i].Initialize(ProfileServer.SINGLETON.GameProgressInfo.InvestmentsSettings.InvestmentsInfo[i]);
            GameValues.InvestmentsInfo.InvList[i].CurrentOfflineIncomeLevel = ProfileServer.SINGLETON.GameProgressInfo.InvestmentsSettings.InvestmentsLevel[i];
            GameValues.InvestmentsInfo.InvList[i].LastDateActive = ProfileServer.SINGLETON.GameProgressInfo.InvestmentsSettings.InvestmentsDate[i];
            if (this._zeroEarnings && GameValues.InvestmentsInfo.InvList[i].CurrentQuantity > 0)
            {
                this._zeroEarnings = false;
            }
        }
        this.CalculateAutomaticMoneyIncrement();
        if (!this._zeroEarnings)
        {
            this.LaunchAutomaticMoneyCollector();
        }
    }

    /// <summary>
    /// Restarts the offline timer of every investment from the present moment.
    /// </summary>
    public void ActivateOfflineIncomes()
    {
        for (int i = 0; i < GameValues.InvestmentsInfo.InvList.Count; i++)
        {
            GameValues.InvestmentsInfo.InvList[i].LastDateActive = DateTime.Now;
        }
    }

    /// <summary>
    /// Recalculates totals and restarts the collector when earnings were found at load. The offline
    /// sum is added only when ShouldRecolectOfflineIncome is false; otherwise the result is zero.
    /// </summary>
    public Money GatherOfflineIncomes()
    {
        this.CalculateAutomaticMoneyIncrement();
        if (!this._zeroEarnings)
        {
            this.RebootAutomaticMoneyCollector();
        }
        Money money = 0f;
        if (!LevelManager.SINGLETON.ShouldRecolectOfflineIncome)
        {
            for (int i = 0; i < GameValues.InvestmentsInfo.InvList.Count; i++)
            {
                money += GameValues.InvestmentsInfo.InvList[i].CalculateOfflineIncome();
            }
        }
        return money;
    }

    public Money GetMaxOfflineIncomesPerSecond()
    {
        Money money = 0f;
        for (int i = 0; i < GameValues.InvestmentsInfo.InvList.Count; i++)
        {
            money += GameValues.InvestmentsInfo.InvList[i].CalculateMaxOfflineIncomePerSecond();
        }
        return money;
    }

    /// <summary>
    /// This guard does nothing until the coroutine has run its first step and set the running flag.
    /// Calling it twice before that first step could start two collectors. A stop still pending on a
    /// running collector is withdrawn, so that collector goes on.
    /// </summary>
    public void LaunchAutomaticMoneyCollector()
    {
        this._stopAutomaticMoneyRecollect = false;
        if (!this._isRunningAutomaticRecollect)
        {
            base.StartCoroutine(this.AutomaticMoneyCollector());
        }
    }

    public void CancelAutomaticMoneyCollector()
    {
        if (this._isRunningAutomaticRecollect)
        {
            this._stopAutomaticMoneyRecollect = true;
        }
    }

    private void RebootAutomaticMoneyCollector()
    {
        base.StartCoroutine(this.RebootAutomaticMoneyCollectorCoroutine());
    }

    /// <summary>
    /// Asks a running collector to stop and waits frame by frame until it clears the running flag.
    /// That can take up to about a second, since the flag is checked only between payouts. Then it
    /// recalculates, clears the stop request and starts a fresh collector.
    /// </summary>
    private IEnumerator RebootAutomaticMoneyCollectorCoroutine()
    {
        if (this._isRunningAutomaticRecollect)
        {
            this._stopAutomaticMoneyRecollect = true;
            while (this._isRunningAutomaticRecollect)
            {
                yield return null;
            }
        }
        this.CalculateAutomaticMoneyIncrement();
        this._stopAutomaticMoneyRecollect = false;
        base.StartCoroutine(this.AutomaticMoneyCollector());
        yield break;
    }

    /// <summary>
    /// Ten waits of 0.1 seconds make one payout about every second. A stop set during the wait
    /// still lets that last payout happen before the loop ends.
    /// </summary>
    private IEnumerator AutomaticMoneyCollector()
    {
        this._isRunningAutomaticRecollect = true;
        while (!this._stopAutomaticMoneyRecollect)
        {
            for (int i = 0; i < 10; i++)
            {
                yield return new WaitForSeconds(0.1f);
            }
            // The value read here is the current total at payout time, so a recalculation made
            // during the wait takes effect on the very next tick. The total already holds the coin
            // bonus, so only the double multiplier is applied, as the "/s" label shows it.
            HUDManager.SINGLETON.DrawCoin(this._automaticTotalAmount * LevelManager.SINGLETON.MoneyDoubleMultiplier, true, false);
        }
        this._isRunningAutomaticRecollect = false;
        yield break;
    }

    private void OnDestroy()
    {
        // Drops the atlas reference when the component is destroyed.
        this.InvestmentsNGUIAtlas = null;
    }
}
