/*
 * Runs a singleton panel that holds at most five mail rows and creates them over time. On the
 * first run on a device it adds three fixed first mails. On a later run, after HoursForFullMails
 * pass without new mail, it fills the list. A coroutine then keeps adding one to three mails at
 * random intervals, and each add saves the current time in PlayerPrefs for that fill check. Rows
 * call back in to be removed and to route a claim: UpdatePowerUpValues stores the focused row, the
 * multiply panel can call WatchVideo here, and a watched ad opens the confirm panel with the
 * multiplier applied.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace InterfaceV2 {
    public class MessagesPanel : MenuPanel {
        [Header("Messages Panel Moving Widget", order = 1)]
        public GameObject PanelMovingTweener;
        public WindowTweener PanelTweener;
        public TweenPosition PanelTweenPosition;

        [Header("Messages Panel Clipping Panel", order = 1)]
        [Space(10, order = 0)]
        public UILabel MessagesPanelHeader;
        public GameObject MessagesPanelClippingPanel;
        public GameObject MessageRowPrefab;

        [Header("Notification", order = 1)]
        public GameObject NotificationIconObject;
        public UIPlayTween NotificationIconTweener;
        public UILabel NotificationIconLabel;

        [Header("Messages Panel No Messages ", order = 1)]
        public GameObject MessagesPanelNoMessage;

        [Header("Messages Panel No Connection ", order = 1)]
        public GameObject MessagesPanelNoConnection;

        [Header("Confirm PowerUp Panel", order = 1)]
        public ConfirmPowerUpPanel ConfirmPowerUpPanel;

        [Header("Multiply PowerUp Panel", order = 1)]
        public MultiplyPowerUpPanel MultiplyPowerUpPanel;

        private static string MessagesPanelHeaderTerm = "2_0/MessagesPanelHeader";
        private static string PlayerPrefsFirstMails = "FirstMails";
        private static string PlayerPrefsLastMailDate = "LastMailDate";

        private List<MessageTab> _messageTabs;
        /// <summary>
        /// Cap enforced by AddNewMessage and shown in the header as count/max.
        /// </summary>
        private int _maxMessages = 5;
        /// <summary>
        /// Only ever increases, so each row gets a distinct name even after rows are removed.
        /// </summary>
        private int _countMessages = 0;

        /// <summary>
        /// Set by UpdatePowerUpValues and read by WatchVideo and both ad callbacks, so a claim must
        /// pass through UpdatePowerUpValues first.
        /// </summary>
        private MessageTab _focusedMessage;

        private UITable MessagesTable;

        /// <summary>
        /// True only while AddNewMessage builds a row; rows, OpenPanel and ClosePanel refuse to act
        /// while it is set.
        /// </summary>
        private bool _isAddingMail = false;
        private bool _isOpen = false;
        private static MessagesPanel _instance;

        public static MessagesPanel SINGLETON {
            get { return _instance; }
        }

        void Awake() {
            // The first instance wins; any later MessagesPanel destroys its own GameObject.
            if (_instance == null) {
                _instance = this;
            } else {
                Destroy(gameObject);
            }
        }

        void Start() {
            // Placing the widget at the tween's "from" position puts it where the open tween
            // begins.
            PanelMovingTweener.transform.localPosition = PanelTweenPosition.from;

            PanelMovingTweener.SetActive(true);

            // Rows live under the first UITable among the children, and AddNewMessage parents new
            // rows to it.
            MessagesTable = GetComponentInChildren<UITable>();
            _messageTabs = new List<MessageTab>();

            CheckNoMessages();
            CheckInternetConnection();

            StartCoroutine("UpdateMessageIcon");

            StartMessageGenerator();
        }

        public void StartMessageGenerator() {
            // The FirstMails flag is 0 only until the first mails are made, so this branch runs
            // once for the device's saved prefs.
            if (PlayerPrefs.GetInt(PlayerPrefsFirstMails, 0) == 0) {
                GenerateFirstMails();
            } else if (CheckIfShouldFillMails()) {
                // Asking for _maxMessages mails only fills the free slots, since AddNewMessage
                // ignores requests at the cap.
                GenerateMails(_maxMessages, MessageType.Off);
            }

            StartCoroutine("MessagesGenerator");

            UpdateNotificationIcon();
        }

        private void GenerateFirstMails() {
            // FirstMailsRewards must hold at least three indices; each becomes the fixed reward of
            // one mail.
            AddNewMessage(MessageType.FirstMessage, GameValues.RewardsInfo.FirstMailsRewards[0]);
            AddNewMessage(MessageType.FirstMessage, GameValues.RewardsInfo.FirstMailsRewards[1]);
            AddNewMessage(MessageType.FirstMessage, GameValues.RewardsInfo.FirstMailsRewards[2]);
            // Saved right away so the first mails are not made again on the next start.
            PlayerPrefs.SetInt(PlayerPrefsFirstMails, 1);
            PlayerPrefs.Save();
        }

        private bool CheckIfShouldFillMails() {
            // With no stored date, as before any mail was added, no fill happens.
            string lastMailDate = PlayerPrefs.GetString(PlayerPrefsLastMailDate, string.Empty);
            if (!string.IsNullOrEmpty(lastMailDate)) {
                DateTime lastDate;
                // The date was written with DateTime.Now.ToString(). If parsing fails, TryParse
                // leaves DateTime.MinValue, so the elapsed time is huge and a fill happens.
                // Example: with HoursForFullMails 12, a last mail 13 hours ago fills the list and
                // one 11 hours ago does not.
                DateTime.TryParse(lastMailDate, out lastDate);
                if ((DateTime.Now - lastDate).TotalHours > GameValues.OtherValues.HoursForFullMails) {
                    return true;
                }
            }

            return false;
        }

        private void GenerateMails(int count, MessageType messageType) {
            for (int i = 0; i < count; i++) {
                AddNewMessage(messageType);
            }
        }

        IEnumerator MessagesGenerator() {
            while (true) {
                // Wait for some seconds
                yield return new WaitForSeconds(
                    UnityEngine.Random.Range(GameValues.TimeInfo.MinMaxMails.x, GameValues.TimeInfo.MinMaxMails.y)
                );

                // Splits one roll by cumulative bands. Example: probabilities 0.5 and 0.3 give one
                // mail under 0.5, two under 0.8 and three otherwise. Mails past the cap are
                // dropped.
                float numMailsDice = UnityEngine.Random.Range(0f, 1f);
                if (numMailsDice < GameValues.OtherValues.GetOneMailProbability) {
                    GenerateMails(1, MessageType.On);
                } else if (numMailsDice < GameValues.OtherValues.GetOneMailProbability + GameValues.OtherValues.GetTwoMailsProbability) {
                    GenerateMails(2, MessageType.On);
                } else {
                    GenerateMails(3, MessageType.On);
                }
            }
        }

        private void AddNewMessage(MessageType messageType, int chosenRewardIndex = -1) {
            // At the cap the request is dropped without notice.
            if (_messageTabs.Count < _maxMessages) {
                _isAddingMail = true;

                GameObject newMessage = NGUITools.AddChild(MessagesTable.gameObject, MessageRowPrefab);
                // The zero-padded counter, as in 00007MessageRow, makes row names compare as text
                // in creation order.
                newMessage.transform.name = _countMessages.ToString("D5") + "MessageRow";

                UIWidget newMessageWidgetInfo = newMessage.GetComponent<UIWidget>();
                // Both horizontal anchors target the panel, so the row spans the panel's width.
                newMessageWidgetInfo.leftAnchor.target = this.transform;
                newMessageWidgetInfo.rightAnchor.target = this.transform;

                MessageTab newMessageTab = newMessage.GetComponent<MessageTab>();
                // Initialize runs before the row is listed, so its reward and texts are ready when
                // the counts and icons update.
                newMessageTab.Initialize(this, messageType, chosenRewardIndex);
                _messageTabs.Add(newMessageTab);

                _countMessages++;

                MessagesTable.Reposition();

                FXPlayer.SINGLETON.PlaySound((int) FXPlayer.FxId.MAIL_SPAWN, false);

                UpdateTexts();
                // CheckNoMessages must run before UpdateNotificationIcon, which reads whether the
                // empty view is showing.
                CheckNoMessages();

                UpdateNotificationIcon();

                // CheckIfShouldFillMails compares against this timestamp on the next start.
                PlayerPrefs.SetString(PlayerPrefsLastMailDate, DateTime.Now.ToString());
                PlayerPrefs.Save();

                _isAddingMail = false;
            }
        }

        /// <summary>
        /// Called by MessageTab.Remove; the header, empty view and badge are refreshed for the new
        /// count.
        /// </summary>
        public void RemoveMessage(MessageTab m) {
            _messageTabs.Remove(m);
            UpdateTexts();
            CheckNoMessages();

            UpdateNotificationIcon();
        }

        public override void UpdateValues() {
        }

        public override void UpdateOnLanguageChange() {
            // The list is built in Start, so a language change before then has nothing to update.
            if (_messageTabs == null) { return; }

            UpdateTexts();

            // For each message
            foreach (MessageTab message in _messageTabs) {
                message.UpdateOnChangeLanguage();
            }
        }

        private void UpdateTexts() {
            string terms = I2.Loc.LocalizationManager.GetTermTranslation(MessagesPanelHeaderTerm);
            if (!string.IsNullOrEmpty(terms)) {
                // The translated header is a format string whose {0} receives a value such as 3/5.
                // An empty translation leaves the header unchanged.
                MessagesPanelHeader.text = string.Format(terms, _messageTabs.Count + "/" + _maxMessages);
            }
        }

        IEnumerator UpdateMessageIcon() {
            while (true) {
                // Polls every half second while empty; while mails are present it replays the
                // notification tween every three seconds.
                if (_messageTabs.Count <= 0) {
                    yield return new WaitForSeconds(0.5f);
                } else {
                    NotificationIconTweener.Play(true);
                    yield return new WaitForSeconds(3f);
                }
            }
        }

        private void UpdateNotificationIcon() {
            // Hidden only when there are no mails and the empty view is up; otherwise the badge
            // shows the row count.
            if (_messageTabs.Count <= 0 && IsNoMessagesShowing()) {
                NotificationIconObject.SetActive(false);
            } else {
                NotificationIconObject.SetActive(true);
                NotificationIconLabel.text = "" + _messageTabs.Count;
            }
        }

        public override void OpenPanel() {
            // Ignored when the panel is already open or while a mail is being added.
            if (!_isOpen && !IsAddingMail()) {
                _isOpen = true;

                UpdateTexts();

                PanelMovingTweener.SetActive(true);
                // Loops while _isOpen is set, checking the connection once a second, and ends on
                // its next pass after ClosePanel clears the flag.
                StartCoroutine(CheckShowNoConnectionPanel());

                GoogleAnalyticsServer.SINGLETON.SendView("MESSAGES");

                HUDManager.SINGLETON.HideHUDButtons();

                PanelTweener.OpenPanel();
            }
        }

        public override bool IsOpen() {
            return _isOpen;
        }

        public override void ClosePanel() {
            if (_isOpen && !IsAddingMail()) {
                StopCoroutine("CheckShowNoConnectionPanel");

                GoogleAnalyticsServer.SINGLETON.SendPreviousView();

                PanelTweener.ClosePanel();

                HUDManager.SINGLETON.ShowHUDButtons();

                // Deactivation waits for the tween's duration so the closing slide can finish
                // first.
                Invoke("DeactivateGameObject", PanelTweenPosition.duration);

                _isOpen = false;
            }
        }

        // Called by name from ClosePanel: hides the widget OpenPanel showed; the panel itself stays
        // active so its mail generator keeps running.
        private void DeactivateGameObject() {
            PanelMovingTweener.SetActive(false);
        }
        /*
         *  Utilities
         */

        private bool CheckNoMessages() {
            // Returns true when the empty view was shown.
            bool actionPerformed;
            if (_messageTabs.Count == 0) {
                ShowNoMessages();
                actionPerformed = true;
            } else {
                HideNoMessages();
                actionPerformed = false;
            }
            return actionPerformed;
        }

        IEnumerator CheckShowNoConnectionPanel() {
            while (_isOpen) {
                // With a connection the mail list shows; without one, the no-connection view
                // replaces it.
                if (CheckInternetConnection()) {
                    ShowMessagesPanelClippingPanel();
                    HideNoConnectionPanel();
                } else {
                    HideMessagesPanelClippingPanel();
                    ShowNoConnectionPanel();
                }
                yield return new WaitForSeconds(1f);
            }
        }

        private bool CheckInternetConnection() {
            // Unity's reachability only tells whether a network route exists, not that a server
            // answers.
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        private void ShowNoMessages() {
            MessagesPanelNoMessage.SetActive(true);
        }

        private void HideNoMessages() {
            MessagesPanelNoMessage.SetActive(false);
        }

        private bool IsNoMessagesShowing() {
            return MessagesPanelNoMessage.activeSelf;
        }

        private void ShowMessagesPanelClippingPanel() {
            MessagesPanelClippingPanel.SetActive(true);
        }

        private void HideMessagesPanelClippingPanel() {
            MessagesPanelClippingPanel.SetActive(false);
        }

        private bool IsMessagesPanelClippingPanel() {
            return MessagesPanelClippingPanel.activeSelf;
        }

        private void ShowNoConnectionPanel() {
            MessagesPanelNoConnection.SetActive(true);
        }

        private void HideNoConnectionPanel() {
            MessagesPanelNoConnection.SetActive(false);
        }

        private bool IsNoConnectionPanel() {
            return MessagesPanelNoConnection.activeSelf;
        }

        public bool IsAddingMail() {
            return _isAddingMail;
        }

        public void UpdatePowerUpValues(MessageTab message) {
            // Both panels get the same row, so whichever one opens shows its reward.
            _focusedMessage = message;
            MultiplyPowerUpPanel.UpdateValues(message);
            ConfirmPowerUpPanel.UpdateValues(message);
        }

        public void OpenConfirmPowerUpPanel(bool multiply) {
            // Closes the multiply panel first so only the confirm panel is left open.
            if (MultiplyPowerUpPanel.IsOpen()) {
                MultiplyPowerUpPanel.ClosePanel();
            }
            ConfirmPowerUpPanel.OpenPanel(multiply);
        }

        public void OpenMultiplyPowerUpPanel() {
            MultiplyPowerUpPanel.OpenPanel();
        }

        public void WatchVideo() {
            // MultiplyAdType picks the ad kind the way UnlockAdType does in MessageTab. It reads
            // the focused row, so UpdatePowerUpValues must already have run.
            if (GameValues.RewardsInfo.Mails[_focusedMessage.ChosenRewardIndex].MultiplyAdType == 0) {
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
        /// Handles the interstitial result for the multiply offer. Closing the ad logs the event
        /// with an _x multiplier suffix and opens the confirm panel with multiply true. A failure
        /// opens the no-video panel, and "available" keeps the callback registered.
        /// </summary>
        private void StaticEventResult(Constants.HeyZapInfo.ResultCodes result, string Tag) {
            Debug.Log("Static Result: " + result + " " + Tag);
            switch (result) {
                case Constants.HeyZapInfo.ResultCodes.hide:
                    Debug.Log("Interstitial - Hide");
                    GoogleAnalyticsServer.SINGLETON.SendEvent(
                        "Ads",
                        "Mail" + _focusedMessage.MessageType.ToString(),
                        GameValues.RewardsInfo.Mails[_focusedMessage.ChosenRewardIndex].PowerUpType.ToString() +
                        GameValues.RewardsInfo.Mails[_focusedMessage.ChosenRewardIndex].ModifierValue.ToString()
                        + "_x" + GameValues.RewardsInfo.Mails[_focusedMessage.ChosenRewardIndex].Multiplier,
                        true
                        );
                    HeyzapServer.SINGLETON.UnregisterProcessResult(StaticEventResult);
                    OpenConfirmPowerUpPanel(true);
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
        /// Handles the rewarded-video result. Only a complete view applies the multiplier; an
        /// incomplete view is handled like a failure.
        /// </summary>
        private void VideoEventResult(Constants.HeyZapInfo.ResultCodes result, string Tag) {
            Debug.Log("Video Result: " + result + " " + Tag);
            switch (result) {
                case Constants.HeyZapInfo.ResultCodes.incentivized_result_complete:
                    Debug.Log("Incentivized - Result Complete");
                    GoogleAnalyticsServer.SINGLETON.SendEvent(
                        "Ads",
                        "Mail" + _focusedMessage.MessageType.ToString(),
                        GameValues.RewardsInfo.Mails[_focusedMessage.ChosenRewardIndex].PowerUpType.ToString() +
                        GameValues.RewardsInfo.Mails[_focusedMessage.ChosenRewardIndex].ModifierValue.ToString()
                        + "_x" + GameValues.RewardsInfo.Mails[_focusedMessage.ChosenRewardIndex].Multiplier,
                        true
                        );
                    HeyzapServer.SINGLETON.UnregisterProcessResult(VideoEventResult);
                    OpenConfirmPowerUpPanel(true);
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
    }
}
