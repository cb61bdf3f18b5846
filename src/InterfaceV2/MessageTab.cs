/*
 * Shows one mail row in the messages panel. Initialize picks a weighted random reward from
 * GameValues.RewardsInfo.Mails plus a random sender and text, fills the labels, and hooks the
 * reward icon. A new row starts unread. WatchVideo shows a rewarded video or an interstitial, and
 * the matching result callback marks the row read and adds three bucks to the piggy bank. Claim
 * hands the row to the owning MessagesPanel, which opens the multiply or confirm panel that can
 * later call ThrowReward, and then removes the row. The static watching flag is shared by all
 * rows, so only one ad request runs at a time.
 */
using System;
using UnityEngine;

namespace InterfaceV2 {
    public class MessageTab : MonoBehaviour {
        #region Terms
        /// <summary>
        /// Format strings filled with the indices from ChoosePerson and ChooseLore, which run from
        /// 0 to 4.
        /// </summary>
        private static string PersonNameTerm = "Emails/EmailName{0}";
        private static string LoreNameTerm = "Emails/EmailText{0}";
        #endregion

        [Header("Message", order = 1)]
        public UIPlayTween TweenersPlayer;

        [Header("Message Header", order = 1)]
        public GameObject EnvelopeIconClosed;
        public GameObject EnvelopeIconOpen;
        public UILabel FromLabel;

        [Header("Message Content", order = 1)]
        public UISprite PowerupIcon;
        public UILabel LoreLabel;
        public GameObject UnreadStateButtons;
        public GameObject ReadStateButtons;
        public UISprite AdIcon;

        private static int MaxPersonCount = 5;
        private static int MaxLoreCount = 5;

        private MessagesPanel _messagesPanel;

        /// <summary>
        /// Static, so the total weight of all mail rewards is summed once and reused by every row;
        /// a value at or below zero means it is not computed yet.
        /// </summary>
        private static float _maxOddsReward = -1f;
        private int _chosenRewardIndex;
        private int _chosenPerson;
        private int _chosenLore;
        private MessageType _messageType;
        /// <summary>
        /// One flag for all rows. WatchVideo sets it and whichever result callback answers first
        /// clears it.
        /// </summary>
        private static bool watching = false;

        /// <summary>
        /// Set once by Remove; after that every action on the row is ignored while it animates out.
        /// </summary>
        private bool removing = false;

        public int ChosenRewardIndex {
            get { return _chosenRewardIndex; }
        }

        public MessageType MessageType {
            get { return _messageType; }
        }

        void Start() {
            // Start runs after Initialize for a row made by MessagesPanel.AddNewMessage, so every
            // new row begins unread.
            SetReadStatus(false);
        }

        public void Initialize(MessagesPanel mp, MessageType messageType, int chosenRewardIndex = -1) {
            _messagesPanel = mp;

            // A non-negative index, as the first mails pass, is used as given; -1 draws a reward
            // at random.
            if (chosenRewardIndex >= 0) {
                _chosenRewardIndex = chosenRewardIndex;
            } else {
                ChooseReward();
            }
            _messageType = messageType;

            ChoosePerson();
            ChooseLore();

            UpdateTexts();

            RegisterUpdateSprite();

            UpdateAdIcon();
        }

        /// <summary>
        /// Weighted draw in which each mail's weight is 1 / InverseOdds. Example: weights 0.5, 0.25
        /// and 0.25 sum to 1, and a roll of 0.6 passes 0.5, stops under 0.75 and picks index 1. A
        /// roll equal to the total is possible because the float Random.Range includes its maximum;
        /// it matches no entry and leaves _chosenRewardIndex unchanged.
        /// </summary>
        private void ChooseReward() {
            if (_maxOddsReward <= 0f) {
                _maxOddsReward = 0;
                for (int i = 0; i < GameValues.RewardsInfo.Mails.Count; i++) {
                    _maxOddsReward += 1 / GameValues.RewardsInfo.Mails[i].InverseOdds;
                }
            }
            float rewardsDice = UnityEngine.Random.Range(0f, _maxOddsReward);
            float partialRollAux = 0f;
            for (int i = 0; i < GameValues.RewardsInfo.Mails.Count; i++) {
                partialRollAux += 1 / GameValues.RewardsInfo.Mails[i].InverseOdds;
                if (rewardsDice < partialRollAux) {
                    _chosenRewardIndex = i;
                    return;
                }
            }
        }

        private void ChoosePerson() {
            // The int overload of Random.Range excludes its maximum, giving 0 to 4 here.
            _chosenPerson = UnityEngine.Random.Range(0, MaxPersonCount);
        }

        private void ChooseLore() {
            _chosenLore = UnityEngine.Random.Range(0, MaxLoreCount);
        }

        private void UpdateTexts() {
            FromLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(
                   "Windows/EmailWindowFrom") + " " +
                I2.Loc.LocalizationManager.GetTermTranslation(
                    string.Format(
                        PersonNameTerm,
                        _chosenPerson));

            LoreLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(
                string.Format(
                    LoreNameTerm,
                    _chosenLore));
        }

        private void RegisterUpdateSprite() {
            // Runs each time the widget raises onChange. It sets the reward sprite and sizes the
            // widget to the sprite's native pixels. It then locks the aspect ratio to height and
            // restores the old height, so the width follows the sprite's proportions at the row's
            // height.
            PowerupIcon.onChange = () => {
                int oldHeight = PowerupIcon.height;
                PowerupIcon.spriteName = GameValues.RewardsInfo.Mails[_chosenRewardIndex].SpriteName;
                PowerupIcon.keepAspectRatio = UIWidget.AspectRatioSource.Free; // Release the aspect ratio, to make it pixel perfect
                PowerupIcon.MakePixelPerfect();
                PowerupIcon.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight; // Put the Aspect ratio on Keep height
                PowerupIcon.height = oldHeight;
            };
        }

        private void UpdateAdIcon() {
            // UnlockAdType 0 means a rewarded video and any other value means an interstitial, the
            // same split WatchVideo uses.
            if (GameValues.RewardsInfo.Mails[_chosenRewardIndex].UnlockAdType == 0) {
                AdIcon.spriteName = "icon_AdsVideo";
            } else {
                AdIcon.spriteName = "icon_AdsStatic";
            }
        }

        public void WatchVideo() {
            // Blocked while this row is leaving, while any row has an ad pending, or while the
            // panel is adding mail.
            if (removing || watching) { return; }
            if (_messagesPanel.IsAddingMail()) { return; }

            watching = true;

            // The callback is registered before the ad is shown so the result reaches this row.
            // Each callback unregisters itself on success or failure but stays registered on
            // "available".
            if (GameValues.RewardsInfo.Mails[_chosenRewardIndex].UnlockAdType == 0) {
                Debug.Log("Incentivized - Register");
                HeyzapServer.SINGLETON.RegisterProcessResult(VideoEventResult);
                Debug.Log("Incentivized - Show");
                HeyzapServer.SINGLETON.ShowIncentivizedAd("email");
            } else {
                Debug.Log("Interstitial - Register");
                HeyzapServer.SINGLETON.RegisterProcessResult(StaticEventResult);
                Debug.Log("Interstitial - Show");
                HeyzapServer.SINGLETON.ShowIntersitialAd("email");
            }
        }

        /// <summary>
        /// Handles the interstitial result. Any result, even "available", clears the shared
        /// watching flag. Closing the ad (hide) counts as watched: it logs the ad event, adds 3
        /// bucks to the piggy bank and marks the row read. A failed fetch or show opens the
        /// no-video panel.
        /// </summary>
        private void StaticEventResult(Constants.HeyZapInfo.ResultCodes result, string Tag) {
            watching = false;
            switch (result) {
                case Constants.HeyZapInfo.ResultCodes.hide:
                    Debug.Log("Interstitial - Hide");
                    GoogleAnalyticsServer.SINGLETON.SendEvent(
                        "Ads",
                        "Mail" + _messageType.ToString(),
                        GameValues.RewardsInfo.Mails[_chosenRewardIndex].PowerUpType.ToString() +
                        GameValues.RewardsInfo.Mails[_chosenRewardIndex].ModifierValue.ToString(),
                        true
                        );
                    HeyzapServer.SINGLETON.UnregisterProcessResult(StaticEventResult);
                    HUDManager.SINGLETON.AddBucksPiggyBank(3);
                    SetReadStatus(true);
                    break;
                case Constants.HeyZapInfo.ResultCodes.failed:
                case Constants.HeyZapInfo.ResultCodes.fetched_failed:
                    Debug.Log("Interstitial - Failed");
                    HeyzapServer.SINGLETON.UnregisterProcessResult(StaticEventResult);
                    HUDManagerV2.SINGLETON.OpenPanel(HUDManagerV2.PanelType.NoVideoAvaliablePanel);
                    break;
                case Constants.HeyZapInfo.ResultCodes.available:
                    Debug.Log("Interstitial - Avaiable");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the rewarded-video result. Only a complete view marks the row read and pays; an
        /// incomplete view is handled like a failure.
        /// </summary>
        private void VideoEventResult(Constants.HeyZapInfo.ResultCodes result, string Tag) {
            watching = false;
            Debug.Log("Video Result: " + result + " " + Tag);

            switch (result) {
                case Constants.HeyZapInfo.ResultCodes.incentivized_result_complete:
                    Debug.Log("Incentivized - Result Complete");
                    GoogleAnalyticsServer.SINGLETON.SendEvent(
                        "Ads",
                        "Mail" + _messageType.ToString(),
                        GameValues.RewardsInfo.Mails[_chosenRewardIndex].PowerUpType.ToString() +
                        GameValues.RewardsInfo.Mails[_chosenRewardIndex].ModifierValue.ToString(),
                        true
                        );
                    HeyzapServer.SINGLETON.UnregisterProcessResult(VideoEventResult);
                    HUDManager.SINGLETON.AddBucksPiggyBank(3);
                    SetReadStatus(true);
                    break;
                case Constants.HeyZapInfo.ResultCodes.failed:
                case Constants.HeyZapInfo.ResultCodes.fetched_failed:
                case Constants.HeyZapInfo.ResultCodes.incentivized_result_incomplete:
                    Debug.Log("Incentivized - Failed");
                    HeyzapServer.SINGLETON.UnregisterProcessResult(VideoEventResult);
                    HUDManagerV2.SINGLETON.OpenPanel(HUDManagerV2.PanelType.NoVideoAvaliablePanel);
                    break;
                case Constants.HeyZapInfo.ResultCodes.available:
                    Debug.Log("Incentivized - Avaiable");
                    break;
                default:
                    break;
            }
        }

        public void Claim() {
            if (removing || _messagesPanel.IsAddingMail()) { return; }

            // The panel keeps this row as its focused message, so the panel that opens next, and
            // its later ThrowReward call, work on this reward.
            _messagesPanel.UpdatePowerUpValues(this);
            // A multiplier above 1 offers the multiply panel first; otherwise the confirm panel
            // opens with multiply false.
            if (GameValues.RewardsInfo.Mails[_chosenRewardIndex].Multiplier > 1) {
                _messagesPanel.OpenMultiplyPowerUpPanel();
            } else {
                _messagesPanel.OpenConfirmPowerUpPanel(false);
            }
            Remove();
        }

        public void ThrowReward(bool multiply) {
            // Example: ModifierValue 10, Duration 30 and Multiplier 2 give 20 and 60 when multiply
            // is true, and 10 and 30 when it is false.
            int multiplierValue = (multiply) ? GameValues.RewardsInfo.Mails[_chosenRewardIndex].Multiplier : 1;
            PowerUpManager.SINGLETON.ActivateEffect(
                GameValues.RewardsInfo.Mails[_chosenRewardIndex].PowerUpType,
                Vector3.zero,
                GameValues.RewardsInfo.Mails[_chosenRewardIndex].ModifierValue * multiplierValue,
                GameValues.RewardsInfo.Mails[_chosenRewardIndex].CancelBonus,
                GameValues.RewardsInfo.Mails[_chosenRewardIndex].CountForTask,
                GameValues.RewardsInfo.Mails[_chosenRewardIndex].Duration * multiplierValue,
                false,
                false,
                false
                );
        }

        public void Remove() {
            if (removing || _messagesPanel.IsAddingMail()) { return; }

            // Set before anything else, so a second tap during the exit animation returns at the
            // guard above.
            removing = true;

            if (_messagesPanel != null) {
                _messagesPanel.RemoveMessage(this);
            }
            // The tween plays forward and the row is destroyed one second later, which gives the
            // exit animation that long to run.
            TweenersPlayer.Play(true);
            Destroy(gameObject, 1f);

            // Sent for every removal, including the one Claim triggers.
            GoogleAnalyticsServer.SINGLETON.SendEvent(
                "Ads",
                "MailDeleted",
                GameValues.RewardsInfo.Mails[_chosenRewardIndex].PowerUpType.ToString() +
                    GameValues.RewardsInfo.Mails[_chosenRewardIndex].ModifierValue.ToString(),
                true
                );
        }

        /// <summary>
        /// true shows the open envelope and the read-state buttons; false shows the closed envelope
        /// and the unread-state buttons.
        /// </summary>
        private void SetReadStatus(bool status) {
            if (status) {
                EnvelopeIconClosed.SetActive(false);
                EnvelopeIconOpen.SetActive(true);
            } else {
                EnvelopeIconClosed.SetActive(true);
                EnvelopeIconOpen.SetActive(false);
            }
            UnreadStateButtons.SetActive(!status);
            ReadStateButtons.SetActive(status);
        }

        public void UpdateOnChangeLanguage() {
            // Re-translates with the indices picked at Initialize, so the sender and text keep the
            // same terms in the new language.
            UpdateTexts();
        }
    }
}
