/*
 * Drives the piggy bank popup, which holds a saved bucks balance that grows through AddBucks while
 * the bank is unlocked and is paid out when the player buys the piggy bank product. InitValues
 * loads the balance and the unlock flag from PlayerPrefs at Start. Each Open method picks the
 * child view (tutorial, main or reminder) before OpenPanel shows the window and subscribes to
 * device shakes. A break runs from BreakPig through StartBuyProcess and the purchase callback to
 * the StartPigAnimation coroutine, which pays out, zeroes and saves the balance, then hands off to
 * SwitchPanels to show the reward view once the window has closed. While the coroutine runs,
 * _breakingPig blocks both closing and a second purchase.
 */
using System;
using System.Collections;
using UnityEngine;

namespace InterfaceV2
{
    public class PiggyBankPanel : MenuPanel
    {
        /// <summary>
        /// PlayerPrefs keys. The stored strings must stay unchanged, or saved balances and unlock
        /// state will no longer be found.
        /// </summary>
        private static string PiggyBankBucksPersistentName = "PiggyBankBucks";
        private static string PiggyBankUnlockedPersistentName = "PiggyBankUnlockd";

        /// <summary>
        /// Tweener that animates the whole popup; the panel's open and close state rests on it.
        /// </summary>
        [HeaderAttribute("Piggy Bank Panel", order = 1)]
        public WindowTweener PiggyBankPanelWindowTweener;

        public GameObject PiggyBankPanelWidget;
        public GameObject PiggyBankTutorial;
        public GameObject PiggyBankReward;
        public GameObject MainPanel;
        public GameObject ReminderPanel;

        [HeaderAttribute("Piggy Bank Panel Widgets", order = 1)]
        public GameObject PiggyBankPanelHeader;

        public GameObject PiggyBankPanelSaved;
        public GameObject PiggyBankPanelTutorialText;

        public GameObject PiggyBankPanelHeaderOffer;
        public GameObject PiggyBankPanelSavedOffer;
        public GameObject PiggyBankPabelOfferDescription;
        public GameObject PiggyBankPanelOfferCountdown;
        public GameObject PiggyBankPanelOfferMultiplier;
        public UIWidget PiggyBankPanelPigWidget;

        [HeaderAttribute("Piggy Bank Panel Labels", order = 1)]
        public UILabel CurrentBucksLabelMain;

        public UILabel CurrentBucksLabelMainOffer;
        public UILabel MultipliedBucksLabelMainOffer;
        public UILabel CurrentBucksLabelReminder;
        public UILabel CurrentBucksLabelReward;
        public UILabel RealValueLabelMain;
        public UILabel RealValueLabelMainOffer;
        public UILabel RealValueLabelRemider;
        public UILabel RealValueLabelReward;
        public UILabel PriceLabel;

        [HeaderAttribute("Piggy Bank Panel Notifications", order = 1)]
        public GameObject ShakeNotification;

        public GameObject BreakNotification;

        [HeaderAttribute("Piggy Bank Panel Icons", order = 1)]
        public GameObject PigIconMain;

        public UIPlayTween PigBreakIconLeftMain;
        public UIPlayTween PigBreakIconRightMain;

        public GameObject PigIconRemind;
        public UIPlayTween PigBreakIconLeftRemind;
        public UIPlayTween PigBreakIconRightRemind;

        public UISprite PiggyBankPanelPopUpBack;

        [HeaderAttribute("Piggy Bank Panel Sounds", order = 1)]
        public PlaySFX shakeSFX;

        /// <summary>
        /// Starting balance, used only when no balance has been saved in PlayerPrefs yet.
        /// </summary>
        [HeaderAttribute("Piggy Bank Panel Values", order = 1)]
        public int InitialBucks;

        public Color PiggyBankPanelPopUpBackColor;
        public Color PiggyBankPanelPopUpBackOfferColor;
        /// <summary>
        /// Saved balance shown on every bucks label. It is set to zero only through _resetBucks in
        /// UpdateBucksLabel, after a payout.
        /// </summary>
        private int _currentBucks;
        /// <summary>
        /// Amount paid out by the last break, shown on the reward view.
        /// </summary>
        private int _currentBucksReward;
        /// <summary>
        /// Balance times the offer multiplier. It is refreshed only while an offer is active, and
        /// it is paid instead of the plain balance when the offer roll succeeds.
        /// </summary>
        private int _currentBucksMultiplied;
        private bool _unlocked;
        /// <summary>
        /// True while StartPigAnimation runs. It blocks ClosePanel and BreakPig.
        /// </summary>
        private bool _breakingPig;
        private bool _isOpen;
        /// <summary>
        /// One-shot flag consumed by UpdateBucksLabel, which then sets _currentBucks to 0.
        /// </summary>
        private bool _resetBucks;
        /// <summary>
        /// Pig widget anchors captured at Start. The offer pair is the same anchors shifted down by
        /// 100, and OpenMainPanel applies it while an offer runs.
        /// </summary>
        private int _piggyBankPanelPigWidgetTopAnchor;
        private int _piggyBankPanelPigWidgetBottomAnchor;
        private int _piggyBankPanelPigWidgetTopAnchorOffer;
        private int _piggyBankPanelPigWidgetBottomAnchorOffer;

        //---------------------------------------------------------------------

        private void Start()
        {
            InitValues();
            
            // The tweener is closed directly rather than through ClosePanel, whose guards would
            // skip it because _isOpen is still false.
            PiggyBankPanelWindowTweener.ClosePanel();
        }

        private void InitValues()
        {
            // A result of -1 marks a missing key, so a first launch starts from InitialBucks. A
            // saved 0 stays 0.
            int persistentValue = PlayerPrefs.GetInt(PiggyBankBucksPersistentName, -1);
            _currentBucks = (persistentValue == -1) ? InitialBucks : persistentValue;

            _unlocked = (PlayerPrefs.GetInt(PiggyBankUnlockedPersistentName, 0) == 0) ? false : true;

            PigIconMain.SetActive(true);
            PigIconRemind.SetActive(true);
            PigBreakIconLeftMain.gameObject.SetActive(false);
            PigBreakIconLeftRemind.gameObject.SetActive(false);
            PigBreakIconRightMain.gameObject.SetActive(false);
            PigBreakIconRightRemind.gameObject.SetActive(false);

            // The anchors are read once here, so the normal layout is whatever the widget had at
            // Start. OpenMainPanel overwrites any later change to them.
            _piggyBankPanelPigWidgetTopAnchor = PiggyBankPanelPigWidget.topAnchor.absolute;
            _piggyBankPanelPigWidgetBottomAnchor = PiggyBankPanelPigWidget.bottomAnchor.absolute;
            _piggyBankPanelPigWidgetTopAnchorOffer = _piggyBankPanelPigWidgetTopAnchor - 100;
            _piggyBankPanelPigWidgetBottomAnchorOffer = _piggyBankPanelPigWidgetBottomAnchor - 100;
        }

        /// <summary>
        /// Saves the unlock flag and shows the tutorial only on the first call; later calls do
        /// nothing.
        /// </summary>
        public void Unlock()
        {
            if (!_unlocked)
            {
                _unlocked = true;

                PlayerPrefs.SetInt(PiggyBankUnlockedPersistentName, _unlocked == true ? 1 : 0);
                PlayerPrefs.Save();

                // _unlocked is set before this call because OpenPanel refuses to open while
                // locked.
                OpenTutorialPanel();
            }
        }

        //---------------------------------------------------------------------

        public void OpenTutorialPanel()
        {
            // Hides the bank widget and every other view so that only the tutorial shows.
            PiggyBankPanelWidget.SetActive(false);
            PiggyBankTutorial.SetActive(true);
            PiggyBankReward.SetActive(false);
            MainPanel.SetActive(false);
            ReminderPanel.SetActive(false);

            GoogleAnalyticsServer.SINGLETON.SendView("PIGGYBANKTUTORIAL");

            OpenPanel();
        }

        //---------------------------------------------------------------------

        public void OpenMainPanel()
        {
            PiggyBankPanelWidget.SetActive(true);
            PiggyBankTutorial.SetActive(false);
            PiggyBankReward.SetActive(false);
            MainPanel.SetActive(true);

            // The offer layout swaps the plain header, saved label and tutorial text for their
            // offer versions, tints the backdrop and lowers the pig. The else branch restores all
            // of them, so each open fully resets the view whatever state the last open left.
            if (PiggyOffersManager.SINGLETON.IsOfferActive)
            {
                PiggyBankPanelPopUpBack.color = PiggyBankPanelPopUpBackOfferColor;
                PiggyBankPanelPigWidget.topAnchor.absolute = _piggyBankPanelPigWidgetTopAnchorOffer;
                PiggyBankPanelPigWidget.bottomAnchor.absolute = _piggyBankPanelPigWidgetBottomAnchorOffer;

                PiggyBankPanelHeaderOffer.SetActive(true);
                PiggyBankPanelSavedOffer.SetActive(true);
                PiggyBankPabelOfferDescription.SetActive(true);
                PiggyBankPanelOfferCountdown.SetActive(true);
                PiggyBankPanelOfferMultiplier.SetActive(true);
                PiggyBankPanelHeader.SetActive(false);
                PiggyBankPanelSaved.SetActive(false);
                PiggyBankPanelTutorialText.SetActive(false);

                PiggyOffersManager.SINGLETON.ShowOffer();
            }
            else
            {
                PiggyBankPanelPopUpBack.color = PiggyBankPanelPopUpBackColor;
                PiggyBankPanelPigWidget.topAnchor.absolute = _piggyBankPanelPigWidgetTopAnchor;
                PiggyBankPanelPigWidget.bottomAnchor.absolute = _piggyBankPanelPigWidgetBottomAnchor;

                PiggyBankPanelHeaderOffer.SetActive(false);
                PiggyBankPanelSavedOffer.SetActive(false);
                PiggyBankPabelOfferDescription.SetActive(false);
                PiggyBankPanelOfferCountdown.SetActive(false);
                PiggyBankPanelOfferMultiplier.SetActive(false);
                PiggyBankPanelHeader.SetActive(true);
                PiggyBankPanelSaved.SetActive(true);
                PiggyBankPanelTutorialText.SetActive(true);
            }

            ReminderPanel.SetActive(false);

            // Refreshes the notification hint, the price and the balances before the window is
            // shown.
            UpdateValues();

            GoogleAnalyticsServer.SINGLETON.SendView("PIGGYBANK");

            OpenPanel();
        }

        //---------------------------------------------------------------------

        public void OpenReminderPanel()
        {
            // The reminder view always uses the plain backdrop colour, even while an offer is
            // active.
            PiggyBankPanelPopUpBack.color = PiggyBankPanelPopUpBackColor;
            PiggyBankPanelWidget.SetActive(true);
            PiggyBankTutorial.SetActive(false);
            PiggyBankReward.SetActive(false);
            MainPanel.SetActive(false);
            ReminderPanel.SetActive(true);

            UpdateValues();

            GoogleAnalyticsServer.SINGLETON.SendView("PIGGYBANKREMINDER");

            OpenPanel();
        }

        //---------------------------------------------------------------------

        public override void OpenPanel()
        {
            // A second open is ignored, so the shake handler is registered once per open. While
            // the bank is locked nothing opens, even if a caller has already switched the child
            // views.
            if (!_isOpen && _unlocked)
            {
                _isOpen = true;

                InputController.SINGLETON.RegisterOnShake(OnShake);

                PiggyBankPanelWindowTweener.OpenPanel();
            }
        }

        //---------------------------------------------------------------------

        public override bool IsOpen()
        {
            return _isOpen;
        }

        /// <summary>
        /// Called when a view opens. UpdateOnChangeLanguage refreshes only the price text.
        /// </summary>
        public override void UpdateValues()
        {
            UpdateNotificationIcon();
            UpdateTexts();
            UpdateBucksLabel();
        }

        //---------------------------------------------------------------------

        public void UpdateOnChangeLanguage()
        {
            UpdateTexts();
        }

        private void UpdateTexts()
        {
            // Shows the store price of the plain piggy bank product, even while an offer is
            // active.
            PriceLabel.text = PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." +
                                                                        GameInfo.InApps.Ids.piggybank);
        }

        private void UpdateBucksLabel()
        {
            // Applies a reset requested by StartPigAnimation before any label is written.
            if (_resetBucks)
            {
                _currentBucks = 0;
                _resetBucks = false;
            }

            CurrentBucksLabelMain.text = _currentBucks.ToString();
            CurrentBucksLabelMainOffer.text = _currentBucks.ToString();
            CurrentBucksLabelReminder.text = _currentBucks.ToString();
            CurrentBucksLabelReward.text = _currentBucksReward.ToString();

            // _currentBucksMultiplied keeps its last value when no offer is active. Example: 40
            // bucks with a multiplier of 3 shows 120.
            if (PiggyOffersManager.SINGLETON.IsOfferActive)
            {
                _currentBucksMultiplied = _currentBucks * PiggyOffersManager.SINGLETON.CurrentOfferMultiplier;
                MultipliedBucksLabelMainOffer.text = _currentBucksMultiplied.ToString();
            }

            // Both the balance and the last reward are also shown as real-money equivalents.
            string realValue = CalculateRealMoney(_currentBucks);
            string realValueReward = CalculateRealMoney(_currentBucksReward);

            RealValueLabelMain.text = realValue.ToString();
            RealValueLabelMainOffer.text = realValue.ToString();
            RealValueLabelRemider.text = realValue.ToString();
            RealValueLabelReward.text = realValueReward.ToString();
        }
        
        /// <summary>
        /// Maps a bucks amount to a price string. It returns the store price of the first pack,
        /// checked from 1 to 6, whose premium quantity is at least the amount. Above pack 6 it
        /// returns the amount times pack 6's price per buck, written with two decimals after a
        /// currency symbol. Example: if pack 6 gave 1000 bucks for 20.00, 1500 bucks would show
        /// 30.00. Amounts of zero or less fall into the first tier.
        /// </summary>
        public string CalculateRealMoney(int bucks)
        {
            if (bucks <= Constants.InAppPurchasesInfo.BUCKSPACK1_PREMIUM_QUANTITY) return PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack1);
            if (bucks <= Constants.InAppPurchasesInfo.BUCKSPACK2_PREMIUM_QUANTITY) return PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack2);
            if (bucks <= Constants.InAppPurchasesInfo.BUCKSPACK3_PREMIUM_QUANTITY) return PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack3);
            if (bucks <= Constants.InAppPurchasesInfo.BUCKSPACK4_PREMIUM_QUANTITY) return PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack4);
            if (bucks <= Constants.InAppPurchasesInfo.BUCKSPACK5_PREMIUM_QUANTITY) return PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack5);
            if (bucks <= Constants.InAppPurchasesInfo.BUCKSPACK6_PREMIUM_QUANTITY) return PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack6);
            
            return PurchasesServer.SINGLETON.GetProductCurrencySymbol("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack1)
                   + ((bucks) * ((PurchasesServer.SINGLETON.GetProductPriceFloat("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack6)) / Constants.InAppPurchasesInfo.BUCKSPACK6_PREMIUM_QUANTITY)).ToString("0.00");
        }

        //---------------------------------------------------------------------

        private void UpdateNotificationIcon()
        {
            // Unity's integer Random.Range excludes the maximum, so randValue is 1 or 2. With a
            // non-zero balance the break hint shows about half the time, and an empty bank always
            // shows the shake hint.
            int randValue = UnityEngine.Random.Range(1, 3);

            if (_currentBucks != 0 && randValue == 1)
            {
                ShakeNotification.SetActive(false);
                BreakNotification.SetActive(true);
            }
            else
            {
                ShakeNotification.SetActive(true);
                BreakNotification.SetActive(false);
            }
        }

        //---------------------------------------------------------------------

        public override void ClosePanel()
        {
            // Refused while the pig is breaking, so the animation and payout cannot be cut off. It
            // also unregisters the shake handler that OpenPanel added.
            if (_isOpen && _unlocked && !_breakingPig)
            {
                _isOpen = false;

                InputController.SINGLETON.UnRegisterOnShake(OnShake);

                PiggyBankPanelWindowTweener.ClosePanel();
            }
        }

        //---------------------------------------------------------------------

        public void AddBucks(int bucks)
        {
            // Bucks earned while the bank is locked are dropped, not stored.
            if (_unlocked)
            {
                _currentBucks += bucks;

                // Saved on every add, so the balance survives a quit before the next break.
                PlayerPrefs.SetInt(PiggyBankBucksPersistentName, _currentBucks);
                PlayerPrefs.Save();

                UpdateBucksLabel();

                // If the floating piggy label is already on screen, its shown total grows instead
                // of the label restarting: a label showing +5 that receives 3 more becomes +8. If
                // the text cannot be parsed, prevValue is 0 and only the new amount shows.
                if (!LiveSceneLabelsManager.SINGLETON.IsShowingNotification())
                {
                    LiveSceneLabelsManager.SINGLETON.SetLabelValue(LiveSceneLabelsManager.SceneLabelID.PIGGYBANK, "+" + bucks.ToString());
                    LiveSceneLabelsManager.SINGLETON.ShowLabel(LiveSceneLabelsManager.SceneLabelID.PIGGYBANK);
                }
                else
                {
                    int prevValue = 0;
                    int.TryParse(LiveSceneLabelsManager.SINGLETON.GetLabelValue(LiveSceneLabelsManager.SceneLabelID.PIGGYBANK), out prevValue);
                    LiveSceneLabelsManager.SINGLETON.SetLabelValue(LiveSceneLabelsManager.SceneLabelID.PIGGYBANK, "+" + (prevValue + bucks).ToString());
                }
            }
        }

        //---------------------------------------------------------------------

        public void BreakPig()
        {
            // The guard stops a second purchase from starting while a payout animation is running.
            if (_unlocked && !_breakingPig)
            {
               StartBuyProcess();
            }
        }

        //---------------------------------------------------------------------

        public void StartBuyProcess()
        {
            // The handlers are registered for each attempt. PurchaseSuccess or PurchaseError
            // removes them once a piggy bank result arrives.
            PurchasesServer.SINGLETON.RegisterPurchaseProcessSuccessful(PurchaseSuccess);
            PurchasesServer.SINGLETON.RegisterPurchaseProcessError(PurchaseError);

            // An active offer sells a separate product, and the same handlers match its result.
            if (PiggyOffersManager.SINGLETON.IsOfferActive)
            {
                PurchasesServer.SINGLETON.BuyOnlineProduct("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.piggybankoffer);
            }
            else
            {
                PurchasesServer.SINGLETON.BuyOnlineProduct("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.piggybank);
            }
        }

        private void PurchaseSuccess(string purchaseID)
        {
            // Callbacks for other products are ignored and leave these handlers registered. Either
            // piggy product id counts, whichever one was bought.
            if ((purchaseID == "com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.piggybank) ||
                (purchaseID == "com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.piggybankoffer)
            )
            {
                PurchasesServer.SINGLETON.UnregisterPurchaseProcessSuccessful(PurchaseSuccess);
                PurchasesServer.SINGLETON.UnregisterPurchaseProcessError(PurchaseError);

                StartCoroutine(StartPigAnimation());
            }
        }

        /// <summary>
        /// On a failed piggy purchase only the handlers are removed. The balance and the view stay
        /// as they were, so the player can try again.
        /// </summary>
        private void PurchaseError(string purchaseID)
        {
            if ((purchaseID == "com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.piggybank) ||
                (purchaseID == "com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.piggybankoffer)
            )
            {
                PurchasesServer.SINGLETON.UnregisterPurchaseProcessSuccessful(PurchaseSuccess);
                PurchasesServer.SINGLETON.UnregisterPurchaseProcessError(PurchaseError);
            }
        }

        /// <summary>
        /// Plays the break. It hides the hints, and after 0.5 s swaps the whole pig icons for the
        /// breaking halves. After another 0.8 s it starts closing the window, with SwitchPanels
        /// queued for when the close finishes. It then picks and pays the reward, zeroes and saves
        /// the balance, and clears _breakingPig.
        /// </summary>
        private IEnumerator StartPigAnimation()
        {
            _breakingPig = true;

            BreakNotification.SetActive(false);
            ShakeNotification.SetActive(false);

            yield return new WaitForSeconds(0.5f);

            PigBreakIconLeftMain.Play(true);
            PigBreakIconLeftRemind.Play(true);
            PigBreakIconRightMain.Play(true);
            PigBreakIconRightRemind.Play(true);

            PigBreakIconLeftMain.gameObject.SetActive(true);
            PigBreakIconLeftRemind.gameObject.SetActive(true);
            PigBreakIconRightMain.gameObject.SetActive(true);
            PigBreakIconRightRemind.gameObject.SetActive(true);

            PigIconMain.SetActive(false);
            PigIconRemind.SetActive(false);

            yield return new WaitForSeconds(0.8f);

            // NGUI's EventDelegate finds SwitchPanels by name, so renaming that method breaks this
            // call. The delegate is passed to itself as its parameter so that SwitchPanels can
            // remove it, which makes it fire only once.
            var del = new EventDelegate(this, "SwitchPanels");
            del.parameters[0].value = del;

            PiggyBankPanelWindowTweener.OnCloseFinished.Add(del);

            // The tweener is closed directly, so _isOpen stays true and the shake handler stays
            // registered while the reward view reopens.
            PiggyBankPanelWindowTweener.ClosePanel();

            if (PiggyOffersManager.SINGLETON.IsOfferActive)
            {
                // Random.Range(0, 101) yields 0 to 100 inclusive. With CurrentOfferOdd at 30, the
                // roll wins on 31 of 101 values and pays the multiplied balance as last computed
                // by UpdateBucksLabel. The offer ends whether or not the roll wins.
                if (UnityEngine.Random.Range(0, 101) <= PiggyOffersManager.SINGLETON.CurrentOfferOdd)
                {
                    _currentBucksReward = _currentBucksMultiplied;
                }
                else
                {
                    _currentBucksReward = _currentBucks;
                }

                PiggyOffersManager.SINGLETON.EndOffer();
            }
            else
            {
                _currentBucksReward = _currentBucks;
            }

            // The reward is chosen before the reset below, so it uses the balance held at payout.
            LevelManager.SINGLETON.AddPremiumCoin(_currentBucksReward, false, false);
            HUDManager.SINGLETON.PlayBillParticles();

            // _resetBucks together with UpdateBucksLabel zeroes the balance and refreshes every
            // label, including the reward amount just chosen.
            _resetBucks = true;

            UpdateBucksLabel();

            // Writes 0 rather than deleting the key, so the next InitValues does not fall back to
            // InitialBucks.
            PlayerPrefs.SetInt(PiggyBankBucksPersistentName, 0);
            PlayerPrefs.Save();

            _breakingPig = false;
        }

        //---------------------------------------------------------------------

        private void SwitchPanels(EventDelegate eventDelegate)
        {
            // Runs once the close tween finishes. It removes its own delegate, restores the whole
            // pig icons for the next open and reopens the window showing only the reward view.
            PiggyBankPanelWindowTweener.OnCloseFinished.Remove(eventDelegate);

            PiggyBankPanelWidget.SetActive(false);

            PigIconMain.SetActive(true);
            PigIconRemind.SetActive(true);
            PigBreakIconLeftMain.gameObject.SetActive(false);
            PigBreakIconLeftRemind.gameObject.SetActive(false);
            PigBreakIconRightMain.gameObject.SetActive(false);
            PigBreakIconRightRemind.gameObject.SetActive(false);

            PiggyBankReward.SetActive(true);

            PiggyBankPanelWindowTweener.OpenPanel();
        }

        //---------------------------------------------------------------------

        private void OnShake()
        {
            // Shake feedback is sound only. The handler is registered only while the panel is
            // open.
            PlaySound();
        }

        //---------------------------------------------------------------------

        public void PlaySound()
        {
            // shakeSFX is optional; without it, shakes are silent.
            if (shakeSFX != null)
            {
                shakeSFX.Play();
            }
        }

        //---------------------------------------------------------------------

        public bool IsUnlocked()
        {
            return _unlocked;
        }

        public int GetCurrentBucks()
        {
            return _currentBucks;
        }
    }
}
