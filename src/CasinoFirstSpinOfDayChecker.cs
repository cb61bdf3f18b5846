using System;
using UnityEngine;

/// <summary>
/// The casino's free spin comes back HoursBetweenFreeSpins after the last one was used; the date
/// of that last use is kept in the profile (CasinoUserSettings.LastFreeSpinDate).
/// </summary>
public class CasinoFirstSpinOfDayChecker : MonoBehaviour
{
    // SlotsTabFull counts down LastFreeSpinDate.AddHours(3) to the same moment.
    public float HoursBetweenFreeSpins = 3f;

    private DateTime _lastFreeSpinDate = DateTime.MinValue;
    private bool _loaded;
    private bool _freeSpinActive;

    void Update()
    {
        // The spin may come due while the game runs, not only at load or on regaining focus.
        if (_loaded && !_freeSpinActive && IsFreeSpinDue())
        {
            ActivateFreeSpin();
        }
    }

    public void LoadSettings()
    {
        _lastFreeSpinDate = ProfileServer.SINGLETON.GameProgressInfo.CasinoUserSettings.LastFreeSpinDate;
        _loaded = true;
        if (IsFreeSpinDue())
        {
            ActivateFreeSpin();
        }
    }

    public void SaveSettings()
    {
        ProfileServer.SINGLETON.GameProgressInfo.CasinoUserSettings.LastFreeSpinDate = _lastFreeSpinDate;
    }

    /// <summary>
    /// The free spin was used: the wait starts again from now. The date goes straight into the
    /// profile, since the slots panel reads it from there for its countdown.
    /// </summary>
    public void ResetDay()
    {
        _lastFreeSpinDate = DateTime.Now;
        _freeSpinActive = false;
        SaveSettings();
    }

    private bool IsFreeSpinDue()
    {
        return DateTime.Now >= _lastFreeSpinDate.AddHours(HoursBetweenFreeSpins);
    }

    private void ActivateFreeSpin()
    {
        _freeSpinActive = true;
        LevelManager.SINGLETON.ActivateCasinoFirstSpinOfDay();
    }
}
