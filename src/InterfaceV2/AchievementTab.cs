/*
 * Draws one achievement row from InGameAchievementManager data: the icon, the localized title and
 * description, one star per tier, and either a claim button priced for the next unclaimed tier or
 * a completed marker. TierProgress counts the tiers reached and TierViewed counts the tiers
 * claimed, so every reached tier at or above TierViewed is still waiting to be claimed.
 * UpdateValues redraws only when progress has risen. ClaimTierAchievement and OnChangeLanguage
 * force a redraw through the same private method. A claim pays one tier at a time, advances
 * TierViewed, then redraws.
 */
using System.Collections.Generic;
using UnityEngine;

namespace InterfaceV2 {
    /// <summary>
    /// One row in the achievements panel for a single achievement, picked by ID. SetID and
    /// SetAchievementsPanel must be called before UpdateValues, which reads both ID and the panel.
    /// </summary>
    public class AchievementTab : MonoBehaviour {
        public UISprite iconSprite;
        public GameObject NotificationIcon;
        public GameObject coinObject;
        public UILabel titleLabel;
        public UILabel descriptionLabel;
        public List<UISprite> stars;
        public string StarOnSpriteName;
        public string StarOffSpriteName;
        public GameObject ClaimButtonGameObject;
        public GameObject CompletedGameObject;
        public UILabel ClaimBucksLabel;
        private UIButton ClaimButton;
        private int ID;
        private AchievementsPanel achievementsPanel;
        private int tierMax;
        /// <summary>
        /// Set by initValues, which the first refresh of any kind runs, so the static parts are
        /// read lazily once ID and the panel are set.
        /// </summary>
        private bool _initValues = false;
        /// <summary>
        /// Starts below any real progress, so the first UpdateValues passes the "no new progress"
        /// check even when TierProgress is 0.
        /// </summary>
        private int oldTierProgress = -1;

        void Awake() {
            ClaimButton = ClaimButtonGameObject.GetComponent<UIButton>();
        }

        private void initValues() {
            iconSprite.spriteName = InGameAchievementManager.SINGLETON.AchievementList[ID].SpriteName;
            coinObject.SetActive(false);
            // Terms are numbered from 1, so ID 0 reads the term formatted with 1.
            titleLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(string.Format(achievementsPanel.AchievementTitleTerm, ID + 1));
            tierMax = InGameAchievementManager.SINGLETON.AchievementList[ID].TierCount;
            // The row has five star widgets and only the first tierMax stay visible, so stars must
            // hold at least five entries.
            for (int i = 0; i < 5; i++) {
                stars[i].gameObject.SetActive(i < tierMax);
            }
            _initValues = true;
        }

        public void UpdateValues() {
            UpdateValuesTriggerCondition(true);
        }

        /// <summary>
        /// With triggerCondition true the redraw is skipped unless TierProgress has risen since the
        /// last one. Passing false forces the redraw, which a claim needs because claiming leaves
        /// TierProgress unchanged.
        /// </summary>
        private void UpdateValuesTriggerCondition(bool triggerCondition) {
            if (!_initValues) {
                initValues();
            }

            int tierProgress = InGameAchievementManager.SINGLETON.AchievementList[ID].TierProgress;
            if (tierProgress <= oldTierProgress && triggerCondition) {
                return;
            }

            oldTierProgress = tierProgress;

            int tierViewed = InGameAchievementManager.SINGLETON.AchievementList[ID].TierViewed;
            // True when every reached tier has been claimed. Example: 3 reached and 2 claimed
            // gives false and turns the notification on; 0 reached and 0 claimed gives true.
            bool completed = tierViewed >= tierProgress;
            // With no tier reached yet, the icon is drawn black and no notification shows.
            if (tierProgress == 0) {
                iconSprite.color = Color.black;
                NotificationIcon.SetActive(false);
            } else {
                iconSprite.color = Color.white;
                NotificationIcon.SetActive(!completed);
            }

            descriptionLabel.text = InGameAchievementManager.SINGLETON.GetAchievementDescription(ID);
            for (int i = 0; i < tierMax; i++) {
                if (i < tierProgress) {
                    // On, solid star
                    stars[i].spriteName = StarOnSpriteName;
                    // Reached but unclaimed stars pulse with their TweenScale. Claimed ones stop
                    // and are reset to unit scale, so a stopped tween does not leave them
                    // mid-pulse.
                    if (i >= tierViewed) {
                        stars[i].gameObject.GetComponent<TweenScale>().enabled = true;
                    } else {
                        stars[i].gameObject.GetComponent<TweenScale>().enabled = false;
                        stars[i].gameObject.transform.localScale = new Vector3(1, 1, 1);
                    }
                } else {
                    // Off, no star
                    stars[i].spriteName = StarOffSpriteName;
                }
            }

            ClaimButtonGameObject.SetActive(tierProgress != tierMax || !completed);
            CompletedGameObject.SetActive(tierProgress == tierMax && completed);
            // Only a fully reached and fully claimed achievement shows the completed marker.
            // Otherwise the button shows the reward at index TierViewed, the next tier to claim,
            // and can be clicked only when a reached tier is unclaimed. Example: 3 tiers, progress
            // 2 and 1 claimed gives an enabled button showing Bucks[1]; progress 0 gives a
            // disabled button showing Bucks[0].
            if (tierProgress == tierMax && completed) {
                ClaimButtonGameObject.SetActive(false);
                CompletedGameObject.SetActive(true);
            } else {
                ClaimButtonGameObject.SetActive(true);
                CompletedGameObject.SetActive(false);
                ClaimButton.isEnabled = completed == false && tierProgress != 0;
                int bucksReward = InGameAchievementManager.SINGLETON.AchievementList[ID].Bucks[tierViewed];
                ClaimBucksLabel.text = "" + bucksReward;
            }
        }

        /* Called when player claims any tier reward in the achievement*/
        public void ClaimTierAchievement() {
            int tierProgression = InGameAchievementManager.SINGLETON.AchievementList[ID].TierProgress;
            int claimedReward = InGameAchievementManager.SINGLETON.AchievementList[ID].TierViewed;

            // Needs at least one reached tier that is still unclaimed; otherwise the tap does
            // nothing.
            if (tierProgression > 0 && claimedReward < tierProgression) {
                // Play start pop in the going to be claimed index star location
                achievementsPanel.ClaimStarEffectStart(stars[claimedReward].transform);

                // Spawn premium bucks, according to the claimedReward index
                int bucksReward = InGameAchievementManager.SINGLETON.AchievementList[ID].Bucks[claimedReward];
                LevelManager.SINGLETON.SpawnPremiumCoin(bucksReward);

                // Play premium bucks and collect sounds
                HUDManager.SINGLETON.PlayBillParticles();
                FXPlayer.SINGLETON.PlaySound((int) FXPlayer.FxId.BUCK_COLLECT, false);

                // Add claimed tier ID to the claimed list
                claimedReward++;
                // Writing TierViewed back marks the tier claimed, and the redraw below reads the
                // new value to move the price to the next tier.
                InGameAchievementManager.SINGLETON.AchievementList[ID].TierViewed = claimedReward;

                InGameAchievementManager.SINGLETON.CheckAchievementsViewed();

                // Update all values
                UpdateValuesTriggerCondition(false);

                // Rate us !!!! Important !!
                HUDManagerV2.SINGLETON.OpenPanel(HUDManagerV2.PanelType.RateMePanel, "ClaimAchievement");
            }
        }

        /************
         *  UTILITIES 
         * *********/

        public void SetID(int id) {
            ID = id;
        }

        public int GetID() {
            return ID;
        }

        public void SetAchievementsPanel(AchievementsPanel panel) {
            achievementsPanel = panel;
        }

        /// <summary>
        /// initValues re-translates the title and the forced redraw re-translates the description,
        /// since a language change leaves progress unchanged.
        /// </summary>
        public void OnChangeLanguage() {
            initValues();
            UpdateValuesTriggerCondition(false);
        }
    }
}
