/*
 * Models a daily offer window that opens at StartingHour, lasts Duration seconds and repeats every
 * RefreshDays days. CalculateType must run before CalculateStartDate or IsReady, because _type
 * stays at its default NORMAL until then. The start date is stored in PlayerPrefs under the
 * caller's id as DateTime.ToString text. CalculateStartDate reads that date, or creates it on
 * first use, and rolls it forward in memory. RecalculateStartDate advances the stored copy.
 * IsReady compares the current time with the window and with the piggy-bank minimum.
 */
using System;
using UnityEngine;

public class PiggyOffer : MonoBehaviour
{
	public PiggyOffer(bool enabled, int odd, int multiplier, int startingHour, int duration, int refreshDays, int minBucks, int minLevel)
	{
		this.Enabled = enabled;
		this.Odd = odd;
		this.Multiplier = multiplier;
		this.StartingHour = startingHour;
		this.Duration = duration;
		this.RefreshDays = refreshDays;
		this.MinBucks = minBucks;
		this.MinCountingMachineLv = minLevel;
	}

	public DateTime StartDate
	{
		get { return this._startDate; }
	}

    public DateTime EndDate
    { 
        // With a start of 18:00 and a Duration of 7200, the window ends at 20:00.
        get { return this._startDate.AddSeconds(this.Duration); }
    }

    public int EndHour
    {
        // Uses integer division, so a start of 18 with a Duration of 5400 gives 19. A window that
        // crosses midnight gives a value above 23.
        get { return this.StartingHour + this.Duration / 3600; }
    }

    public bool IsPermanent
    {
        get { return this._type == PiggyOfferType.PERMANENT; }
    }

	public void CalculateStartDate(string id)
	{
        string InitialDate = PlayerPrefs.GetString(id, string.Empty);

        if (string.IsNullOrEmpty(InitialDate))
        {
            this.GetFirstTimeDate(id);
        }
        else
        {
            // On a parse failure, TryParse leaves _startDate at DateTime.MinValue.
            DateTime.TryParse(InitialDate, out this._startDate);

            // A one-time offer keeps its saved start date as it is.
            if (this._type == PiggyOfferType.UNIQUE) return;

            if (this._startDate.Hour != this.StartingHour)
            {
                // Moves the saved date to StartingHour on the same day and drops its minutes.
                this._startDate = new DateTime(this._startDate.Year, this._startDate.Month, this._startDate.Day, this.StartingHour, 0, 0);
            }

            // Jumps ahead by RefreshDays until the window hasn't ended yet. An offer that never
            // refreshes (a permanent one with RefreshDays 0) keeps its date.
            while (this.RefreshDays > 0 && DateTime.Now > this.EndDate)
            {
                // With a saved start of the 1st at 18:00, a Duration of 7200, a RefreshDays of 1
                // and a current time of the 3rd at 19:00, the start rolls to the 2nd and then the
                // 3rd, where 20:00 hasn't passed yet. The rolled date isn't saved.
                this._startDate = this._startDate.AddDays(this.RefreshDays);
            }
        }
	}

    public bool IsReady()
	{
        if (this._type == PiggyOfferType.PERMANENT)
        {
            return true;
        }

        // For a timed offer, the current time must fall within the half-open window from start to
        // end, and the offer must also be enabled with enough piggy-bank bucks.
        return this.IsAvaiable() && DateTime.Now >= this._startDate && DateTime.Now < this.EndDate;
	}

    public bool IsAvaiable()
    {
        return this.Enabled && HUDManager.SINGLETON.GetCurrentBucksPiggyBank() >= this.MinBucks;
    }

    private void GetFirstTimeDate(string id)
    {
        // Returning here leaves _startDate as it was and saves nothing.
        if (HUDManager.SINGLETON.GetPick().CurrentLevel < this.MinCountingMachineLv && ProfileServer.SINGLETON.GameProgressInfo.ResetGameCount == 0) return;

        // first time date is today at the begining set hour
        this._startDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, this.StartingHour, 0, 0);

        // The date is saved only while today's window is still open. Otherwise it moves to
        // tomorrow unsaved, so the next call tries again. For example, with a start hour of 18, a
        // Duration of 3600 and a current time of 20:00, the window ends at 19:00, so the start
        // becomes tomorrow at 18:00.
        if ((HUDManager.SINGLETON.GetPick().CurrentLevel >= this.MinCountingMachineLv || ProfileServer.SINGLETON.GameProgressInfo.ResetGameCount > 0) && DateTime.Now < this.EndDate)
        {
            PlayerPrefs.SetString(id, this._startDate.ToString());
        }
        else
        {
            this._startDate = this._startDate.AddDays(1);
        }
    }

    public void RecalculateStartDate(string id)
    {
        if (this._type != PiggyOfferType.UNIQUE)
        {
            string InitialDate = PlayerPrefs.GetString(id, string.Empty);

            DateTime.TryParse(InitialDate, out this._startDate);

            // A saved start of the 5th at 18:00 with a RefreshDays of 2 is stored back as the 7th
            // at 18:00.
            this._startDate = this._startDate.AddDays(this.RefreshDays);

            PlayerPrefs.SetString(id, this._startDate.ToString());
        }
    }

    public void CalculateType()
    {
        // A Duration of 0 makes an offer permanent whatever its RefreshDays value. Otherwise a
        // RefreshDays of 0 makes it a one-time offer.
        if (this.Duration == 0)
        {
            this._type = PiggyOfferType.PERMANENT;
        }
        else if (this.RefreshDays == 0)
        {
            this._type = PiggyOfferType.UNIQUE;
        }
        else
        {
            this._type = PiggyOfferType.NORMAL;
        }
    }

	public bool Enabled;
	public int Odd;
	public int Multiplier;
	public int StartingHour;
	public int Duration;
    public int RefreshDays;
	public int MinBucks;
	public int MinCountingMachineLv;

	private DateTime _startDate;
    private PiggyOfferType _type;

    public enum PiggyOfferType
    {
        NORMAL,
        UNIQUE,
        PERMANENT
    }
}
