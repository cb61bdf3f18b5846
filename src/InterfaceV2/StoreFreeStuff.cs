/*
 * Pays a one-time premium-coin reward for visiting the game's Facebook or Twitter page. A button
 * press records the visit in the saved profile and sets a pending flag. OnApplicationFocus turns
 * that flag into a reward: it is armed when the app loses focus and paid when focus comes back.
 * UpdateValues shows a bill marker only on networks not yet visited, and it reruns after each
 * payout.
 */
using UnityEngine;
using GameInfo.Achievements;

namespace InterfaceV2 {
    public class StoreFreeStuff : MonoBehaviour {
        public float SecondsToWaitForReward;
        public int ReawardQuantity;
        public GameObject _fbBill;
        public GameObject _twitterBill;
        bool _giveReward;
        public bool GiveReward
        {
            get {
                return _giveReward;
            }
            set {
                _giveReward = value;
            }
        }
        bool _facebookActivated;
        bool _twitterActivated;

        public UISprite MoreGamesButtonSprite;
        public UISprite FacebookButtonSprite;
        public UISprite TwitterButtonSprite;
        public UISprite YoutubeButtonSprite;

        void Awake()
        {
            // For any account other than these two, the first three buttons are re-anchored to
            // share the width in thirds (0.333333 and 0.666666 split points), and the YouTube
            // button is hidden.
            if (GameInfo.BasicInfo.account != GameInfo.BasicInfo.Account.Wellanor && 
                GameInfo.BasicInfo.account != GameInfo.BasicInfo.Account.AlleTro) {
                MoreGamesButtonSprite.rightAnchor.relative = 0.333333f;
                FacebookButtonSprite.leftAnchor.relative = 0.333333f;
                FacebookButtonSprite.rightAnchor.relative = 0.666666f;
                TwitterButtonSprite.leftAnchor.relative = 0.666666f;
                TwitterButtonSprite.rightAnchor.relative = 1f;
                YoutubeButtonSprite.gameObject.SetActive(false);
            }
        }

        public void FacebookButton()
        {
            // An offline press does nothing, so no visit is recorded and a later online press can
            // still earn the reward. Once the visited flag is saved, every later press returns
            // early, so each network pays at most once per profile.
            if (Application.internetReachability != NetworkReachability.NotReachable) {
                if (ProfileServer.SINGLETON.GameProgressInfo.FacebookVisited) {
                    return;
                }
                _facebookActivated = true;
                // The visit is saved at press time, before any payout. If the app never loses and
                // regains focus afterwards, the flag is still set but nothing is paid.
                ProfileServer.SINGLETON.GameProgressInfo.FacebookVisited = true;
             }
        }

        public void TwitterButton()
        {
            if (Application.internetReachability != NetworkReachability.NotReachable) {
                if (ProfileServer.SINGLETON.GameProgressInfo.TwitterVisited) {
                    return;
                }
                _twitterActivated = true;
                ProfileServer.SINGLETON.GameProgressInfo.TwitterVisited = true;
            }
        }

        public void UpdateValues()
        {
            _fbBill.SetActive(!ProfileServer.SINGLETON.GameProgressInfo.FacebookVisited);
            _twitterBill.SetActive(!ProfileServer.SINGLETON.GameProgressInfo.TwitterVisited);
        }

        private void GivePremiumReward()
        {
            // After paying ReawardQuantity through the power-up manager, the markers are refreshed
            // so the bill of the network just visited is hidden.
            PowerUpManager.SINGLETON.ActivateEffect(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, Vector3.zero, ReawardQuantity, false, false, 0, avatarComment: true);
            UpdateValues();
        }

        private void OnApplicationFocus(bool state)
        {
            // Only one pending reward is paid per focus return; if both flags are set, Facebook
            // pays first and Twitter waits for the next focus gain. Leaving the app after a press
            // (to the page) is what earns the reward.
            if(!state) _giveReward = _facebookActivated || _twitterActivated;
            // _giveReward is not cleared here; the next focus loss recomputes it from whichever
            // network flags are still set.
            if(state && _giveReward) {
                if(_facebookActivated) {
                    GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent
                    ("Facebook", ReawardQuantity, LevelManager.SINGLETON.CurrentPremiumCoins + ReawardQuantity);
                    _facebookActivated = false;
                    GivePremiumReward();
                }else if(_twitterActivated) {
                    GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent
                    ("Twitter", ReawardQuantity, LevelManager.SINGLETON.CurrentPremiumCoins + ReawardQuantity);
                    _twitterActivated = false;
                    GivePremiumReward();
                }
            }
        }

        void OnDestroy ()
        {
            _fbBill = null;
            _twitterBill = null;
        }
    }
}
