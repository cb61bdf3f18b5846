using UnityEngine;
using I2.Loc;
using UnityEngine.UI;

using System;

namespace InterfaceV2
{
    /// <summary>
    /// This is one card in the upgrade path. Its state is decided in Init by comparing its level
    /// with the manager's current level. UpdateValues must be called after any state change for the
    /// widgets to follow.
    /// </summary>
    public class PaywallItem : MonoBehaviour {

        #region enums

        /// <summary>
        /// Each value names the move from one company tier to the next. The numeric value is used
        /// as the index into the data, name and sprite tables and in PlayerPrefs keys.
        /// </summary>
        public enum PaywallLevel {

            STARTUP_MEDIANA = 0,
            MEDIANA_GRANEMPRESA,
            GRANEMPRESA_INTERNACIONAL,
            INTERNACIONAL_MULTINACIONAL,
        }

        public enum PaywallState
        {
            // Locked at the first level
            LOCKED = 0,

            // Waiting for the player to put ready
            START,

            // Waiting for the timer to reach the end
            PROCESSING,

            // Waiting for the player to claim
            CLAIM,

            // Complete
            COMPLETE   
        }

        #endregion

        #region variables

        /// <summary>
        /// The paywall level
        /// </summary>
        private PaywallLevel _level;

        /// <summary>
        /// The paywall state
        /// </summary>
        private PaywallState _state;

        /// <summary>
        /// The lock
        /// </summary>
        [SerializeField]
        private GameObject _lock;

        /// <summary>
        /// The start widget
        /// </summary>
        [SerializeField]
        private GameObject _startWidget;

        /// <summary>
        /// The completing widget
        /// </summary>
        [SerializeField]
        private GameObject _completingWidget;

        /// <summary>
        /// The claim widget
        /// </summary>
        [SerializeField]
        private GameObject _claimWidget;

        /// <summary>
        /// The complete widget
        /// </summary>
        [SerializeField]
        private GameObject _completeWidget;
        
        /// <summary>
        /// The header
        /// </summary>
        [SerializeField]
        private UILabel _header;

        /// <summary>
        /// The start amount label
        /// </summary>
        [SerializeField]
        private UILabel _startAmountLabel;

        /// <summary>
        /// The ad type sprite
        /// </summary>
        [SerializeField]
        private UISprite _adTypeSprite;

        /// <summary>
        /// The speed up label
        /// </summary>
        [SerializeField]
        private UILabel _speedUpLabel;
        
        /// <summary>
        /// The complete premium coins label
        /// </summary>
        [SerializeField]
        private UILabel _completePremiumCoinsLabel;

        /// <summary>
        /// The progress bar
        /// </summary>
        [SerializeField]
        private UIProgressBar _progressBar;

        /// <summary>
        /// The progress bar clock
        /// </summary>
        [SerializeField]
        private UISprite _progressBarClock;

        /// <summary>
        /// The progress bar time label
        /// </summary>
        [SerializeField]
        private UILabel _progressBarTimeLabel;

        /// <summary>
        /// The progress bar completed label
        /// </summary>
        [SerializeField]
        private UILabel _progressBarCompletedLabel;

        /// <summary>
        /// The name of the room label.
        /// </summary>
        [SerializeField]
        private UILabel _roomNameLabel;

        /// <summary>
        /// The room sprite.
        /// </summary>
        [SerializeField]
        private UISprite _roomSprite;

        /// <summary>
        /// The casino tickets label.
        /// </summary>
        [SerializeField]
        private UILabel _casinoTicketsLabel;
        
        /// <summary>
        /// The current company icon
        /// </summary>
        [SerializeField]
        private UISprite _currentIcon;

        /// <summary>
        /// The objective company icon
        /// </summary>
        [SerializeField]
        private UISprite _objectiveIcon;

        /// <summary>
        /// The objective lock icon
        /// </summary>
        [SerializeField]
        private GameObject _objectiveLockIcon;

        /// <summary>
        /// The objective unlock icon
        /// </summary>
        [SerializeField]
        private GameObject _objectiveUnlockIcon;

        /// <summary>
        /// The completing complete button
        /// </summary>
        [SerializeField]
        private UIButton _completingCompleteButton;

        /// <summary>
        /// The completing speed up button
        /// </summary>
        [SerializeField]
        private UIButton _completingSpeedUpButton;

        /// <summary>
        /// The watching
        /// </summary>
        private bool _watching;

        /// <summary>
        /// The UI drag scroll view
        /// </summary>
        private UIDragScrollView _uiDragScrollView;

        /// <summary>
        /// The number video ads viewed
        /// </summary>
        private int _numberVideoAdsViewed;

        /// <summary>
        /// The number static ads viewed
        /// </summary>
        private int _numberStaticAdsViewed;

        /// <summary>
        /// The bucks needed to complete
        /// </summary>
        private int _bucksNeededToComplete;

        /// <summary>
        /// The unlocked
        /// </summary>
        private bool _unlocked;

        /// <summary>
        /// The cached duration
        /// </summary>
        private TimeSpan _cachedDuration;

        //PlayerPrefs
        private static string PlayerPrefsNumberVideos = "PaywallNumberVideos";
        private static string PlayerPrefsNumberStatic = "PaywallNumberStatic";

        #endregion

        #region Public Methods

        /// <summary>
        /// Inits this instance with the level.
        /// </summary>
        /// <param name="level">Level.</param>  
        /// <param name="itemInfo">Item info.</param>  
        public void Init(PaywallLevel level, PaywallItemInfo itemInfo)
        {
            //Level
            _level = level;
            
            //Compare with the current Paywall level
            if (_level < PaywallManager.SINGLETON.CurrentLevel)
            {
                _state = PaywallState.COMPLETE;
                _unlocked = true;;
            }
            else if (_level == PaywallManager.SINGLETON.CurrentLevel)
            {
                // Only the card for the current level takes its state from the manager, and it
                // counts as unlocked in every state except LOCKED.
                _state = PaywallManager.SINGLETON.CurrentStatus;
                
                if (_state == PaywallState.LOCKED)
                {
                   _unlocked = false;
                }
                else
                {
                    _unlocked = true;
                }
            }
            else
            {
                _state = PaywallState.LOCKED;
            }

            // The scroll component is read here, so ActivateScroll and DeactivateScroll must not
            // be called before Init.
            _uiDragScrollView = this.gameObject.GetComponent<UIDragScrollView>();

            //Number of ads watched
            _numberVideoAdsViewed = PlayerPrefs.GetInt(PlayerPrefsNumberVideos +  (int)level, 0);
            _numberStaticAdsViewed = PlayerPrefs.GetInt(PlayerPrefsNumberStatic + (int)level, 0);

            //Configure values
            ConfigureValues();
        }

        /// <summary>
        /// Starts the paperwork.
        /// </summary>
        public void StartPaperwork()
        {
            //Check if we have enough money
            if (!(LevelManager.SINGLETON.CurrentMoney < GameValues.PaywallInfo.Data[(int)_level].ActivatePrice))
            {
                // The state changes before the money is taken and before the manager starts the
                // timer. UpdateValues must run afterwards to switch the widgets.
                _state = PaywallState.PROCESSING;

                //Spends the monney
                LevelManager.SINGLETON.DecreseCurrentMoney(GameValues.PaywallInfo.Data[(int)_level].ActivatePrice);

                //Starts the analize
                PaywallManager.SINGLETON.StartProgress();
            }
            else
            {
                // The shortfall is passed as a string through the money type's explicit string
                // conversion.
                HUDManager.SINGLETON.InvestmentsPanel.OpenNotEnoughMoneyPanel((string)(GameValues.PaywallInfo.Data[(int)_level].ActivatePrice - LevelManager.SINGLETON.CurrentMoney));
            }
        }

        /// <summary>
        /// Wathes the video.
        /// </summary>
        public void WatchVideo()
        {
            //Ignore if we are already watching 
            if (_watching)
            {
                return;
            }

            //Lock the Complete buttons (case we aren't already complete)
            LockCompletingButtons();

            // The flag is set before the ad call so a second tap during the show is ignored by the
            // guard above.
            _watching = true;
            
            //Check ad type
            if (GameValues.PaywallInfo.Data[(int)_level].AdType == (int)Constants.PaywallConstantInfo.PaywallItemAdType.INCENTIVIZED)
            {
                Debug.Log("Incentivized - Register");
                
                //Register events
                HeyzapServer.SINGLETON.RegisterProcessResult(VideoEventResult);

                Debug.Log("Incentivized - Show");

                //Show Video
                HeyzapServer.SINGLETON.ShowIncentivizedAd("paywall");
            }
            else if (GameValues.PaywallInfo.Data[(int)_level].AdType == (int)Constants.PaywallConstantInfo.PaywallItemAdType.STATIC)
            {
                Debug.Log("Interstitial - Register");

                //Register events
                HeyzapServer.SINGLETON.RegisterProcessResult(StaticEventResult);

                Debug.Log("Interstitial - Show");

                //Show Interstitial
                HeyzapServer.SINGLETON.ShowIntersitialAd("paywall");
            }
        }

        /// <summary>
        /// Locks the completing buttons.
        /// </summary>
        public void LockCompletingButtons()
        {
            _completingCompleteButton.enabled = false;
            _completingSpeedUpButton.enabled = false;
        }

        /// <summary>
        /// Unlocks the completing buttons.
        /// </summary>
        public void UnlockCompletingButtons()
        {
            _completingCompleteButton.enabled = true;
            _completingSpeedUpButton.enabled = true;
        }

        /// <summary>
        /// Videoes the event result.
        /// </summary>
        /// <param name="result">Result.</param>
        /// <param name="Tag">Tag.</param>
        private void VideoEventResult(Constants.HeyZapInfo.ResultCodes result, string Tag)
        {
            // The flag is cleared on every callback, including "available". So an availability
            // notice during playback lets WatchVideo start a second ad.
            _watching = false;

            // This logs this.tag, the Unity GameObject tag, not the Tag parameter received from
            // the ad callback.
            Debug.Log("Video Result: " + result + " " + this.tag);
            switch (result)
            {
                case Constants.HeyZapInfo.ResultCodes.incentivized_result_complete:
                    Debug.Log("Incentivized - Result Complete");

                    _numberVideoAdsViewed++;

                    //Analytics
                    GoogleAnalyticsServer.SINGLETON.SendEvent("Ads", "Paywall" + ((int)_level + 1).ToString(),  GameValues.PaywallInfo.Data[(int)_level].Duration.ToString() + "_Video_" + (_numberVideoAdsViewed + _numberStaticAdsViewed).ToString() + "_" + _numberVideoAdsViewed.ToString() + "_" + _numberStaticAdsViewed.ToString(), true);

                    // Unregistering before SpeedUp keeps a repeated result for the same ad from
                    // granting the reward twice.
                    HeyzapServer.SINGLETON.UnregisterProcessResult(VideoEventResult);

                    HUDManager.SINGLETON.AddBucksPiggyBank(3);  
                    
                    SpeedUp();

                    //Save
                    Save();
                    break;

                // Every way an incentivized ad can end without a reward releases the handler and
                // re-enables the buttons. Without this, the complete and speed-up buttons would
                // stay disabled.
                case Constants.HeyZapInfo.ResultCodes.failed:
                case Constants.HeyZapInfo.ResultCodes.fetched_failed:
                case Constants.HeyZapInfo.ResultCodes.incentivized_result_incomplete:
                    Debug.Log("Incentivized - Failed");

                    HeyzapServer.SINGLETON.UnregisterProcessResult(VideoEventResult);

                    //Unlock Complete buttons
                    UnlockCompletingButtons();
                    break;

                // Availability notices leave the handler registered and the buttons locked, since
                // a final result is still expected.
                case Constants.HeyZapInfo.ResultCodes.available:
                    Debug.Log("Incentivized - Avaiable");       
                    break;
            }
        }

        /// <summary>
        /// Statics the event result.
        /// </summary>
        /// <param name="result">Result.</param>
        /// <param name="Tag">Tag.</param>
        private void StaticEventResult(Constants.HeyZapInfo.ResultCodes result, string Tag)
        {
            _watching = false;

            switch (result)
            {
                // For interstitials, the ad being hidden counts as a view, so closing it early
                // still grants the speed-up and bonus.
                case Constants.HeyZapInfo.ResultCodes.hide:
                    Debug.Log("Interstitial - Hide");
                    
                    _numberStaticAdsViewed++;

                    //Analytics
                    GoogleAnalyticsServer.SINGLETON.SendEvent("Ads", "Paywall" + ((int)_level + 1), GameValues.PaywallInfo.Data[(int)_level].Duration + "_Static_" + (_numberVideoAdsViewed + _numberStaticAdsViewed).ToString() + "_" + _numberVideoAdsViewed.ToString() + "_" + _numberStaticAdsViewed.ToString(), true);
                    
                    HeyzapServer.SINGLETON.UnregisterProcessResult(StaticEventResult);
                    
                    HUDManager.SINGLETON.AddBucksPiggyBank(3);  
                    
                    SpeedUp();
                    
                    //Save
                    Save();
                    break;
                   
                // Unlike the video path, there is no "incomplete" result here, because an
                // interstitial has no reward condition.
                case Constants.HeyZapInfo.ResultCodes.failed:
                case Constants.HeyZapInfo.ResultCodes.fetched_failed:
                    Debug.Log("Interstitial - Failed");
                    HeyzapServer.SINGLETON.UnregisterProcessResult(StaticEventResult);

                    //Unlock Complete buttons
                    UnlockCompletingButtons();
                    break;
                
                case Constants.HeyZapInfo.ResultCodes.available:
                    Debug.Log("Interstitial - Avaiable");       
                    break;
            }
        }

        /// <summary>
        /// Speeds up.
        /// </summary>
        private void SpeedUp()
        {
            PaywallManager.SINGLETON.SpeedUp(GameValues.PaywallInfo.Data[(int)_level].SubtractMinutes);
        }

        /// <summary>
        /// Completes the paywall.
        /// </summary>
        public void Complete()
        {
            // This completes without any cost check, so callers must only reach it once the timer
            // has finished.
            _state = PaywallState.CLAIM;
            
            PaywallManager.SINGLETON.Complete();
        }

        /// <summary>
        /// Completes the bucks.
        /// </summary>
        public void CompleteBucks()
        {
            // The state moves to CLAIM only when the premium purchase succeeds. On failure, the
            // shortfall shown is computed from the current premium balance.
            if (LevelManager.SINGLETON.BuyWithPremiumCoin(_bucksNeededToComplete))
            {
                _state = PaywallState.CLAIM;

                PaywallManager.SINGLETON.Complete();
            }
            else
            {
                // The cost used here is the one last computed in UpdateTime. So it can be up to
                // one refresh out of date.
                HUDManager.SINGLETON.ShopPanel.OpenNotEnoughMoneyPanel((_bucksNeededToComplete - LevelManager.SINGLETON.CurrentPremiumCoins).ToString());
            }
        }

        /// <summary>
        /// Claim the reward for this paywall
        /// </summary>
        public void Claim()
        {  
            //Open the reward panel
            HUDManager.SINGLETON.InvestmentsPanel.PaywallRewardPanel.OpenPanel(PaywallManager.SINGLETON.CurrentLevel, PaywallManager.SINGLETON.GetCurrentLevelItemInfo());
        }

        /// <summary>
        /// Unlock this instance.
        /// </summary>
        public void Unlock()
        {
            _state = PaywallState.START;
            _unlocked = true;
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            // Reset returns the card to LOCKED without clearing its stored ad-view counts.
            _state = PaywallState.LOCKED;
            _unlocked = false;
        }

        /// <summary>
        /// Determines whether this instance is unlocked.
        /// </summary>
        /// <returns><c>true</c> if this instance is unlocked; otherwise, <c>false</c>.</returns>
        public bool IsUnlocked()
        {
            return _unlocked;
        }

        /// <summary>
        /// Updates the progress bar.
        /// </summary>
        /// <param name="percentage">Percentage.</param>
        public void UpdateProgressBar(float percentage)
        {
            _progressBar.value = percentage;
        }

        /// <summary>
        /// Updates the time.
        /// </summary>
        public void UpdateTime()
        {
            // Shifting "now" forward by the accumulated speed-up minutes makes each ad speed-up
            // shorten the countdown without moving CompleteTime itself. It uses local time, so the
            // same clock must be used wherever CompleteTime is set.
            DateTime now = DateTime.Now.AddMinutes(PaywallManager.SINGLETON.SpeedUpMinutes);

            // Whole days are counted in the hours, so 1 day 2 h 5 m renders as 26:05:00. After
            // CompleteTime has passed, the components turn negative.
            _progressBarTimeLabel.text = ((int)(PaywallManager.SINGLETON.CompleteTime - now).TotalHours).ToString("D2") + ":" + (PaywallManager.SINGLETON.CompleteTime - now).Minutes.ToString("D2") + ":" + (PaywallManager.SINGLETON.CompleteTime - now).Seconds.ToString("D2");


            // Remaining premium cost scales linearly with remaining time against the level's
            // Duration, treated as minutes. For example, MaximumCompleteBills 60, Duration 120 and
            // 30 minutes left give 60 * 30 / 120 = 15. The cast truncates toward zero, so the cost
            // reaches 0 under the last fraction of a bill, and a negative remaining time yields a
            // negative cost.
            _bucksNeededToComplete = (int)(GameValues.PaywallInfo.Data[(int)_level].MaximumCompleteBills * (PaywallManager.SINGLETON.CompleteTime - now).TotalMinutes / GameValues.PaywallInfo.Data[(int)_level].Duration);
            _completePremiumCoinsLabel.text = _bucksNeededToComplete.ToString();
        }

        /// <summary>
        /// Configures the values.
        /// </summary>
        private void ConfigureValues()
        {
            //Room name 
            _roomNameLabel.text = LocalizationManager.GetTermTranslation(Constants.RoomInfo.RoomElementTermName[GameValues.PaywallInfo.Data[(int)_level].RoomRewardID]);

            //Room sprite
            _roomSprite.spriteName = Constants.RoomInfo.RoomElementSpriteName[GameValues.PaywallInfo.Data[(int)_level].RoomRewardID];
           
            //Header
            _header.text = LocalizationManager.GetTermTranslation(Constants.PaywallConstantInfo.I2LocPaywallPrefix + Constants.PaywallConstantInfo.PaywallCompanyNames[(int)_level]) + " " +
                           LocalizationManager.GetTermTranslation(Constants.PaywallConstantInfo.I2LocPaywallPrefix + "PaywallTitleUnion") + " " +
                           LocalizationManager.GetTermTranslation(Constants.PaywallConstantInfo.I2LocPaywallPrefix + Constants.PaywallConstantInfo.PaywallCompanyNames[(int)_level + 1]);
            // This translates the bare company name without the I2 prefix used in the header, so
            // it can differ from the header text.
            Debug.Log("Paywall " + LocalizationManager.GetTermTranslation(Constants.PaywallConstantInfo.PaywallCompanyNames[(int)_level]));
            _casinoTicketsLabel.text = "x" + ItemInfo.CasionoTicketReward.ToString();

            //Progress bar, start
            _progressBar.value = 0f;

            //Add Type 
            _adTypeSprite.spriteName = Constants.PaywallConstantInfo.PaywalllItemAdTypeSpriteNames[GameValues.PaywallInfo.Data[(int)_level].AdType];

            //Icon current, header
            _currentIcon.spriteName = Constants.PaywallConstantInfo.PaywalllItemSpriteNames[(int)_level];
            // The sprite is made pixel-perfect with the aspect ratio unlocked, then locked to
            // height and resized to 144. This keeps the source proportions at a fixed height. The
            // objective icon's anchors depend on this icon, so they are refreshed afterwards.
            _currentIcon.onChange = () =>
            {
                _currentIcon.keepAspectRatio = UIWidget.AspectRatioSource.Free;
                _currentIcon.MakePixelPerfect();
                _currentIcon.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;

                _currentIcon.height = 144;
                _currentIcon.leftAnchor.absolute = 0;

                _objectiveIcon.UpdateAnchors();
            };

            //Icon objective, header
            _objectiveIcon.spriteName = Constants.PaywallConstantInfo.PaywalllItemSpriteNames[(int)_level + 1];
            // The objective icon stays gray until the CLAIM or COMPLETE states reset it to white.
            _objectiveIcon.color = _objectiveIcon.color = Color.gray;
            _objectiveIcon.onChange = () =>
            {
                _objectiveIcon.keepAspectRatio = UIWidget.AspectRatioSource.Free;
                _objectiveIcon.MakePixelPerfect();
                _objectiveIcon.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;

                _objectiveIcon.height = 144;
                _objectiveIcon.rightAnchor.absolute = 0;
                _objectiveIcon.UpdateAnchors();
            };
        }

        /// <summary>
        /// Updates all item on change language
        /// </summary>
        public void UpdateOnChangeLanguage()
        {
            //Room name 
            _roomNameLabel.text = LocalizationManager.GetTermTranslation(Constants.RoomInfo.RoomElementTermName[GameValues.PaywallInfo.Data[(int)_level].RoomRewardID]);

            //Header
            _header.text = LocalizationManager.GetTermTranslation(Constants.PaywallConstantInfo.I2LocPaywallPrefix + Constants.PaywallConstantInfo.PaywallCompanyNames[(int)_level]) + " " +
                           LocalizationManager.GetTermTranslation(Constants.PaywallConstantInfo.I2LocPaywallPrefix + "PaywallTitleUnion") + " " +
                           LocalizationManager.GetTermTranslation(Constants.PaywallConstantInfo.I2LocPaywallPrefix + Constants.PaywallConstantInfo.PaywallCompanyNames[(int)_level + 1]);
        }

        
        /// <summary>
        /// Updates the values.
        /// </summary>
        public void UpdateValues()
        {
            switch (_state)
            {
                case PaywallState.LOCKED:
                    _lock.SetActive(true);
                    _startWidget.SetActive(true);
                    _completingWidget.SetActive(false);
                    _claimWidget.SetActive(false);
                    _completeWidget.SetActive(false);

                    _startAmountLabel.text = GameValues.PaywallInfo.Data[(int)_level].ActivatePrice.Value;
                    // Locked cards always show the price in red, whatever money the player has.
                    _startAmountLabel.color = Color.red;

                    _progressBar.value = 0f; 
                    
                    _progressBarClock.gameObject.SetActive(false);
                    _progressBarTimeLabel.gameObject.SetActive(false);
                    _progressBarCompletedLabel.gameObject.SetActive(false);

                    _objectiveLockIcon.SetActive(true);
                    _objectiveUnlockIcon.SetActive(false);
                    break;

                case PaywallState.START:
                    _lock.SetActive(false);
                    _startWidget.SetActive(true);
                    _completingWidget.SetActive(false);
                    _claimWidget.SetActive(false);
                    _completeWidget.SetActive(false);

                    _startAmountLabel.text = GameValues.PaywallInfo.Data[(int)_level].ActivatePrice.Value;
                    // Same rule as StartPaperwork: the price turns white once money is at least
                    // the price.
                    _startAmountLabel.color = LevelManager.SINGLETON.CurrentMoney < GameValues.PaywallInfo.Data[(int)_level].ActivatePrice ? Color.red : Color.white;

                    _progressBarClock.gameObject.SetActive(false);
                    _progressBarTimeLabel.gameObject.SetActive(false);
                    _progressBarCompletedLabel.gameObject.SetActive(false);

                    _objectiveLockIcon.SetActive(true);
                    _objectiveUnlockIcon.SetActive(false);
                    break;
    
                case PaywallState.PROCESSING:
                    _lock.SetActive(false);
                    _startWidget.SetActive(false);
                    _completingWidget.SetActive(true);
                    _claimWidget.SetActive(false);
                    _completeWidget.SetActive(false);

                    // SubtractMinutes is converted to hours and minutes for the label. For
                    // example, 90 gives "-1 h 30 m". Minutes are whole, and anything over a day
                    // drops the days.
                    _cachedDuration = new TimeSpan(0, GameValues.PaywallInfo.Data[(int)_level].SubtractMinutes, 0);

                    if (_cachedDuration.Hours > 0)
                    { 
                        _speedUpLabel.text = -(_cachedDuration.Hours) + " h " + _cachedDuration.Minutes + " m ";
                    }
                    else
                    {
                        _speedUpLabel.text = -(_cachedDuration.Minutes) + " m ";
                    }
                    // This shows the last cost from UpdateTime, which is 0 until UpdateTime has
                    // run once for this card.
                    _completePremiumCoinsLabel.text = _bucksNeededToComplete.ToString();
                    _progressBarClock.gameObject.SetActive(true);
                    _progressBarTimeLabel.gameObject.SetActive(true);
                    // The time label is blanked until the next UpdateTime fills it in.
                    _progressBarTimeLabel.text = string.Empty;
                    _progressBarCompletedLabel.gameObject.SetActive(false);

                    _objectiveLockIcon.SetActive(true);
                    _objectiveUnlockIcon.SetActive(false);
                    break;

                case PaywallState.CLAIM:
                    _lock.SetActive(false);
                    _startWidget.SetActive(false);
                    _completingWidget.SetActive(false);
                    _claimWidget.SetActive(true);
                    _completeWidget.SetActive(false);
                    
                    _objectiveIcon.color = Color.white;

                    _progressBarClock.gameObject.SetActive(false);
                    _progressBarTimeLabel.gameObject.SetActive(false);
                    _progressBarCompletedLabel.gameObject.SetActive(true);

                    // Both finished states force the bar full, whatever value was last pushed
                    // through UpdateProgressBar.
                    _progressBar.value = 1f;

                    _objectiveLockIcon.SetActive(false);
                    _objectiveUnlockIcon.SetActive(true);
                    break;
         
                case PaywallState.COMPLETE:
                    _lock.SetActive(false);
                    _startWidget.SetActive(false);
                    _completingWidget.SetActive(false);
                    _claimWidget.SetActive(false);
                    _completeWidget.SetActive(true);

                    _objectiveIcon.color = Color.white;

                    _progressBarClock.gameObject.SetActive(false);
                    _progressBarTimeLabel.gameObject.SetActive(false);
                    _progressBarCompletedLabel.gameObject.SetActive(true);

                    _progressBar.value = 1f;
                    _objectiveLockIcon.SetActive(false);
                    _objectiveUnlockIcon.SetActive(true);
                    break;
            }
        }
   
        /// <summary>
        /// Save this instance.
        /// </summary>
        private void Save()
        {
            // Keys must match the ones read in Init, or the counts reset the next time the card is
            // created.
            PlayerPrefs.SetInt(PlayerPrefsNumberVideos +  (int)_level, _numberVideoAdsViewed);
            PlayerPrefs.SetInt(PlayerPrefsNumberStatic + (int)_level, _numberStaticAdsViewed);
        }

        /// <summary>
        /// Activates the scroll.
        /// </summary>
        public void ActivateScroll()
        {
            _uiDragScrollView.enabled = true;
        }

        /// <summary>
        /// Deactivates the scroll.
        /// </summary>
        public void DeactivateScroll()
        {
            _uiDragScrollView.enabled = false;
        }

        #endregion

        #region Properties
		
        /// <summary>
        /// Gets the level of the paywall.
        /// </summary>
        /// <value>The level.</value>
        public PaywallLevel Level
        {
            get
            {
                return _level;
            }
        }

        /// <summary>
        /// Gets the state of the paywall.
        /// </summary>
        /// <value>The state.</value>
        public PaywallState State
        {
            get
            {
                return _state;
            }

            // This setter changes the state without touching _unlocked, so IsUnlocked can disagree
            // with State after it is used.
            set
            {
                _state = value;
            }
        }

        /// <summary>
        /// Gets the item info.
        /// </summary>
        /// <value>The item info.</value>
        public PaywallItemInfo ItemInfo
        {
            get
            {
                // The level enum is used directly as the index into the data table, so the table
                // order must match the enum order.
                return GameValues.PaywallInfo.Data[(int)_level];
            }
        }    

        #endregion 
    }
}
