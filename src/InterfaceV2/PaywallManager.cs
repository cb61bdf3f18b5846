/*
 * Runs a sequence of timed paywall levels and saves their progress across sessions in PlayerPrefs.
 * Awake loads the saved level, state, timestamps and speed-up minutes. Add then builds one
 * PaywallItem per level under a table, and most calls act on the item at the index of the current
 * level. StartProgress records a start and an end time, and TimeCoroutine polls about every 0.1 s
 * until the current time plus the speed-up minutes reaches the end. After that, Complete and Claim
 * move the player to the next level. Save writes state only while the paywall is unlocked.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace InterfaceV2
{
    public class PaywallManager : MonoBehaviour
    {
        private static PaywallManager _instance;

        [SerializeField]
        private PaywallItem _paywallItemPrefab;

        /// <summary>
        /// Used as an index into _paywallList, so a list position matches a level only if Add is
        /// called with indices 0, 1, 2 and so on.
        /// </summary>
        private PaywallItem.PaywallLevel _currentLevel;
        private PaywallItem.PaywallState _currentState;

        private List<PaywallItem> _paywallList;

        private DateTime _startTime;
        private DateTime _completeTime;
        /// <summary>
        /// These minutes are added to DateTime.Now wherever elapsed time is measured, so the timer
        /// runs ahead by this amount.
        /// </summary>
        private int _speedUp;
        private bool _unlocked;
        private bool _completed;

        private int _speedUpInitial;
        private int _speedUpTemporalyMinutes;
        private float _speedUpAcumulated;
        /// <summary>
        /// The rate at which the animated speed-up grows, in minutes per second of Time.deltaTime.
        /// </summary>
        private float _speedUpVelocityProgress = 200f;

        private IEnumerator _timeCoroutine;
        private IEnumerator _speedUpCoroutine;

        private bool _isTimeCoroutineRunning;

        /*************************************************************************/
        //PlayerPrefs

        private static string PlayerPrefsLevel = "PaywallLevel";
        private static string PlayerPrefsStatus = "PaywallStatus";
        private static string PlayerPrefsUnlocked = "PaywallUnlocked";
        private static string PlayerPrefsCompleted = "PaywallCompleted";
        private static string PlayerPrefsStartTime = "PaywallStartTime";
        private static string PlayerPrefsCompleteTime = "PaywallCompleteTime";
        private static string PlayerPrefsSpeedUpMinutes = "PaywallSpeedUp";

        /*************************************************************************/
        //Singleton

        public static PaywallManager SINGLETON
        {
            get
            {
                return _instance;
            }
        }

        /*************************************************************************/
        //Awake - Start

        private void Awake()
        {
            if (_instance == null) //Armazena esta instancia como a instancia unica (singleton) caso ela nao exista ainda
            {
                _instance = this;
            }
            else //Destroi outra instancia caso ela exista
            {
                Destroy(gameObject);
            }

            this._currentLevel = (PaywallItem.PaywallLevel)PlayerPrefs.GetInt(PlayerPrefsLevel, 0);
            this._currentState = (PaywallItem.PaywallState)PlayerPrefs.GetInt(PlayerPrefsStatus, 0);
            int _unlockedInt = PlayerPrefs.GetInt(PlayerPrefsUnlocked, -1);
            // When the unlocked flag has never been saved (-1) and LevelManager reports a
            // NEWGAME boot (a fresh install), the paywall starts unlocked. Otherwise only a stored 1 unlocks it.
            if ((_unlockedInt == -1) && (LevelManager.SINGLETON.CheckUpdate() == LevelManager.BootStatus.NEWGAME))
            {
                this._unlocked = true;
            }
            else
            {
                this._unlocked = _unlockedInt == 1 ? true : false;
            }

            this._completed = PlayerPrefs.GetInt(PlayerPrefsCompleted, 0) == 1 ? true : false;

            string _startTimeString = PlayerPrefs.GetString(PlayerPrefsStartTime, string.Empty);
            if (string.IsNullOrEmpty(_startTimeString))
            {
                this._startTime = DateTime.MinValue;
            }
            else
            {
                // If parsing fails, TryParse leaves the field at DateTime.MinValue. The string is
                // whatever Save wrote with DateTime.ToString.
                DateTime.TryParse(_startTimeString, out this._startTime);
            }

            string _completeTimeString = PlayerPrefs.GetString(PlayerPrefsCompleteTime, string.Empty);
            if (string.IsNullOrEmpty(_completeTimeString))
            {
                this._completeTime = DateTime.MinValue;
            }
            else
            {
                DateTime.TryParse(_completeTimeString, out this._completeTime);
            }

            this._speedUp = PlayerPrefs.GetInt(PlayerPrefsSpeedUpMinutes, 0);

            // This writes the loaded values back, but only when unlocked. _paywallList is still
            // null here, so GetCurrentLevelItem returns null and the status key is not written.
            Save();

            this._paywallList = new List<PaywallItem>();

            this._isTimeCoroutineRunning = false;
        }

        private void Start()
        {
            if (_currentState == PaywallItem.PaywallState.PROCESSING)
            {
                // If the saved state was PROCESSING, the timer resumes 0.1 s after Start. Invoke
                // looks the method up by its name, so renaming StartTimeCoroutine silently breaks
                // the resume.
                Invoke("StartTimeCoroutine", 0.1f);
            }
        }

        /*************************************************************************/
        //Gets

        private PaywallItem GetCurrentLevelItem()
        {
            if (_paywallList != null && _paywallList.Count > 0)
            {
                // Returns null before any item has been added. Callers such as
                // GetCurrentLevelItemInfo, UnlockItem and UpdateTime dereference the result
                // directly.
                return _paywallList[(int)_currentLevel];
            }
            return null;
        }

        public PaywallItemInfo GetCurrentLevelItemInfo()
        {
            return GetCurrentLevelItem().ItemInfo;
        }

        /*************************************************************************/
        //Public Calls

        public GameObject Add(int numberPaywall, GameObject table)
        {
            GameObject go = null;
            // Returns null when the paywall is locked or when the index is not below both the
            // number of PaywallLevel values and the number of data entries.
            if (_unlocked && numberPaywall < Enum.GetValues(typeof(PaywallItem.PaywallLevel)).Length && numberPaywall < GameValues.PaywallInfo.Data.Count)
            {
                // An existing entry is returned only when its data is the data entry at that index.
                // Otherwise a new child is created and appended.
                if (numberPaywall < _paywallList.Count && _paywallList[numberPaywall].ItemInfo == GameValues.PaywallInfo.Data[numberPaywall])
                {
                    go = _paywallList[numberPaywall].gameObject;
                }
                else
                {
                    go = NGUITools.AddChild(table, _paywallItemPrefab.gameObject);
                    PaywallItem item = go.GetComponent<PaywallItem>();
                    // The new item is appended to the list, not placed at numberPaywall, so order
                    // of calls decides which item each level index reaches.
                    item.Init((PaywallItem.PaywallLevel)numberPaywall, GameValues.PaywallInfo.Data[numberPaywall]);
                    _paywallList.Add(item);
                }
            }
            return go;
        }

        public void UpdateOnChangeLanguage()
        {
            for (int i = 0; i < _paywallList.Count; i++)
            {
                _paywallList[i].UpdateOnChangeLanguage();
            }
        }

        public void UnlockItem()
        {
            if (_unlocked && !GetCurrentLevelItem().IsUnlocked())
            {
                // Runs only when the current item is not already unlocked, so a repeated call does
                // not reset the state to START.
                _currentState = PaywallItem.PaywallState.START;
                GetCurrentLevelItem().Unlock();
                GetCurrentLevelItem().UpdateValues();
                Save();
            }
        }

        public void StartProgress()
        {
            if (_unlocked)
            {
                _currentState = PaywallItem.PaywallState.PROCESSING;
                _startTime = DateTime.Now;
                _speedUp = 0;
                // The end time is fixed here from the level's Duration in minutes. Speed-up is
                // reset to 0 so it is counted from this start.
                _completeTime = DateTime.Now.AddMinutes(GetCurrentLevelItemInfo().Duration);
                Save();
                UpdateCurrentValues();
                StartTimeCoroutine();

                // Levels are numbered from 1 in the event name.
                GoogleAnalyticsServer.SINGLETON.SendEvent("Paywall", "StartPaperwork_" + ((int)_currentLevel + 1).ToString(), HUDManager.SINGLETON.GetPick().CurrentLevel.ToString(), true);
            }
        }

        public void SpeedUp(int minutes)
        {
            if (_unlocked)
            {
                // A speed-up is only applied while a timer is running. It starts from the current
                // _speedUp and adds the requested minutes step by step instead of all at once.
                if (_currentState == PaywallItem.PaywallState.PROCESSING && _unlocked)
                {
                    _speedUpTemporalyMinutes = minutes;
                    _speedUpInitial = _speedUp;
                    _speedUpAcumulated = _speedUp;
                    StartProgressiveSpeedUp();
                }
            }
        }

        public void Complete()
        {
            if (_unlocked)
            {
                _currentState = PaywallItem.PaywallState.CLAIM;
                if (_isTimeCoroutineRunning)
                {
                    StopTimeCoroutine();
                }
                // The timestamps are cleared to MinValue and written by Save, so a reload does not
                // see an old running timer.
                _startTime = DateTime.MinValue;
                _completeTime = DateTime.MinValue;
                _speedUp = 0;
                Save();
                UpdateProgressBar(1f);
                UpdateCurrentValues();
            }
        }

        public void Claim()
        {
            if (_unlocked)
            {
                // The item is marked COMPLETE before the level advances, because _currentLevel
                // selects which item this line touches.
                _paywallList[(int)_currentLevel].State = PaywallItem.PaywallState.COMPLETE;
                int _level = 0;
                // Every level except INTERNACIONAL_MULTINACIONAL moves to the next level in the
                // LOCKED state. The last one instead sets _completed and leaves the level
                // unchanged.
                if (_currentLevel != PaywallItem.PaywallLevel.INTERNACIONAL_MULTINACIONAL)
                {
                    _currentLevel += 1;
                    _level = (int)_currentLevel;
                    _currentState = PaywallItem.PaywallState.LOCKED;
                }
                else
                {
                    _level = 4; //infoformação hardcoded
                    _currentState = PaywallItem.PaywallState.COMPLETE;
                    _completed = true;
                }
                Save();
                // This refreshes every item, not just the current one, because both the finished
                // level and the next level change.
                UpdateValues();
                HUDManager.SINGLETON.InvestmentsPanel.UnlockInvestments();

                GoogleAnalyticsServer.SINGLETON.SendEvent("Paywall", "Reward_" + _level.ToString(), HUDManager.SINGLETON.GetPick().CurrentLevel.ToString(), true);
            }
        }

        public bool IsTimeCompleted()
        {
            // For example, if the complete time is 60 minutes after the start, then 20 real
            // minutes plus _speedUp = 40 gives 0 seconds left, which counts as done.
            if ((DateTime.Now.AddMinutes(_speedUp) - _completeTime).TotalSeconds >= 0)
            {
                return true;
            }
            return false;
        }

        private void UpdateTime()
        {
            GetCurrentLevelItem().UpdateTime();
        }

        private void UpdateProgressBarTime()
        {
            // Progress is the speed-adjusted elapsed time divided by the total duration. With a
            // 60-minute duration, 15 minutes elapsed and _speedUp = 15, it gives 30/60 = 0.5.
            // Values above 1 are passed on unchanged.
            UpdateProgressBar((float)(DateTime.Now.AddMinutes(_speedUp) - _startTime).TotalSeconds / (float)(_completeTime - _startTime).TotalSeconds);
        }

        private void UpdateProgressBar(float progress)
        {
            GetCurrentLevelItem().UpdateProgressBar(progress);
        }

        public void UpdateValues()
        {
            for (int i = 0; i < _paywallList.Count; i++)
            {
                _paywallList[i].UpdateValues();
            }
        }

        public void UpdateCurrentValues()
        {
            GetCurrentLevelItem().UpdateValues();
        }

        public void StartTimeCoroutine()
        {
            if (_unlocked && _currentState == PaywallItem.PaywallState.PROCESSING)
            {
                // The same enumerator is reused after StopTimeCoroutine, so a restart continues
                // the existing loop instead of creating a second one.
                if (_timeCoroutine == null)
                {
                    _timeCoroutine = TimeCoroutine();
                }
                _isTimeCoroutineRunning = true;
                StartCoroutine(_timeCoroutine);
            }
        }

        public void StopTimeCoroutine()
        {
            if (_unlocked)
            {
                _isTimeCoroutineRunning = false;
                StopCoroutine(_timeCoroutine);
            }
        }

        private IEnumerator TimeCoroutine()
        {
            while (true)
            {
                if (_paywallList.Count > 0)
                {
                    UpdateTime();
                    UpdateProgressBarTime();
                }
                if (IsTimeCompleted())
                {
                    // This runs on every 0.1 s tick while the time is reached, until Complete
                    // stops the coroutine. Only the item's Complete is called here, not the
                    // manager's.
                    GetCurrentLevelItem().Complete();
                }

                yield return new WaitForSeconds(0.1f);
            }
        }

        private void StartProgressiveSpeedUp()
        {
            if (_unlocked)
            {
                // A new enumerator is created for each speed-up. Its reference is kept so that
                // StopProgressiveSpeedUp can stop this one.
                _speedUpCoroutine = SpeedUpCoroutine();
                StartCoroutine(_speedUpCoroutine);
            }
        }

        private void StopProgressiveSpeedUp()
        {
            if (_unlocked)
            {
                StopCoroutine(_speedUpCoroutine);
                Save();
                // Save runs first, so the final speed-up minutes are stored before the item's
                // completion buttons are enabled again.
                GetCurrentLevelItem().UnlockCompletingButtons();
            }
        }

        private IEnumerator SpeedUpCoroutine()
        {
            while (true)
            {
                // Each tick adds one frame's deltaTime times 200, not the 0.5 s wait. For example,
                // a 0.02 s frame adds 4 minutes per tick.
                _speedUpAcumulated += (Time.deltaTime * _speedUpVelocityProgress);
                _speedUp = (int)_speedUpAcumulated;
                // With _speedUpInitial = 10 and 30 requested, the target is 40. Once the
                // accumulated value passes 40, it is clamped to exactly 40 and the coroutine
                // stops. Landing exactly on 40 takes one more tick.
                if (_speedUpAcumulated > _speedUpInitial + _speedUpTemporalyMinutes)
                {
                    _speedUp = _speedUpInitial + _speedUpTemporalyMinutes;
                    StopProgressiveSpeedUp();
                }

                yield return new WaitForSeconds(0.5f);
            }
        }

        private void Save()
        {
            // Nothing is persisted while locked, so PaywallUnlocked stays unset and Awake repeats
            // the NEWGAME check on every launch until the paywall unlocks.
            if (_unlocked)
            {
                PlayerPrefs.SetInt(PlayerPrefsLevel, (int)_currentLevel);
                if (GetCurrentLevelItem() != null)
                {
                    // The status saved is the item's own State, not _currentState. Awake reads it
                    // back into _currentState.
                    PlayerPrefs.SetInt(PlayerPrefsStatus, (int)GetCurrentLevelItem().State);
                }
                PlayerPrefs.SetInt(PlayerPrefsUnlocked, _unlocked ? 1 : 0);
                PlayerPrefs.SetInt(PlayerPrefsCompleted, _completed ? 1 : 0);
                PlayerPrefs.SetString(PlayerPrefsStartTime, _startTime.ToString());
                PlayerPrefs.SetString(PlayerPrefsCompleteTime, _completeTime.ToString());
                PlayerPrefs.SetInt(PlayerPrefsSpeedUpMinutes, _speedUp);
            }
        }

        public void Reset()
        {
            for (int i = 0; i < _paywallList.Count; i++)
            {
                _paywallList[i].Reset();
            }
            _currentLevel = PaywallItem.PaywallLevel.STARTUP_MEDIANA;
            _currentState = PaywallItem.PaywallState.LOCKED;
            _unlocked = true;
            _completed = false;

            _startTime = DateTime.MinValue;
            // Unlike Complete, the end time is set to MaxValue. IsTimeCompleted therefore stays
            // false until StartProgress sets a real end time.
            _completeTime = DateTime.MaxValue;
            _speedUp = 0;

            Save();
        }

        public int CountingMachineMaximumLevel
        {
            get
            {
                // When the paywall is locked or no items have been added, a fixed fallback of 75
                // is returned. Otherwise the current level's data limit is used.
                if (_unlocked && _paywallList.Count > 0)
                {
                    return _paywallList[(int)_currentLevel].ItemInfo.MaximumCountingMachineLevel;
                }
                return 75;
            }
        }

        public void ActivateScroll()
        {
            for (int i = 0; i < _paywallList.Count; i++)
            {
                _paywallList[i].ActivateScroll();
            }
        }

        public void DeactivateScroll()
        {
            for (int i = 0; i < _paywallList.Count; i++)
            {
                _paywallList[i].DeactivateScroll();
            }
        }

        /*************************************************************************/
        //Properties

        public int Count
        {
            get { return _paywallList.Count; }
        }

        public PaywallItem.PaywallLevel CurrentLevel
        {
            get { return _currentLevel; }
        }

        public PaywallItem.PaywallState CurrentStatus
        {
            get { return _currentState; }
        }

        public bool IsUnlocked
        {
            get { return _unlocked; }
        }

        public bool IsCompleted
        {
            get { return _completed; }
        }

        public DateTime StartTime
        {
            get { return _startTime; }
        }

        public DateTime CompleteTime
        {
            get { return _completeTime; }
        }

        public int SpeedUpMinutes
        {
            get { return _speedUp; }
        }
    }
}
