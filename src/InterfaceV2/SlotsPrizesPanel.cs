/*
 * Fills the slots prize table with localized text. The headers carry the premium spin's store
 * price and the standard spin cost, and each reward row shows the premium reward, the odds and the
 * standard reward. TranslateTable runs once in Start and again whenever LocalizationManager raises
 * its localize event. The handler is added in Awake and removed in OnDestroy so it does not
 * outlive the object.
 */
using System.Collections.Generic;
using Constants;
using I2.Loc;
using UnityEngine;

namespace InterfaceV2
{
    public class SlotsPrizesPanel : MonoBehaviour
    {
        #region PUBLIC ATTRIBUTES

        public string PremiumTitleTerm;
        public string OddsTitleTerm;
        public string StandardTitleTerm;
        public string PremiumCoinTerm;
        public string StandardPrize;
        public UILabel PremiumTitleLabel, OddsTitleLabel, StandardTitleLabel;
        public List<UILabel> PremiumData, OddsData, StandardData;
        public UILabel AcceptButtonLabel;
        private string _premiumPrize;
        #endregion


        #region MONOBEHAVIOUR METHODS

        void Awake()
        {
            LocalizationManager.OnLocalizeEvent += OnChangeLanguage;
        }

        void OnDestroy()
        {
            LocalizationManager.OnLocalizeEvent -= OnChangeLanguage;
        }

        void Start()
        {
            TranslateTable();
        }

        private void TranslateTable()
        {
            // The price is fetched on every translation, so the header reflects the store price at
            // that moment.
            _premiumPrize = PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.premiumspin);
            // Header labels
            PremiumTitleLabel.text = string.Format(LocalizationManager.GetTermTranslation(PremiumTitleTerm), _premiumPrize);
            OddsTitleLabel.text = LocalizationManager.GetTermTranslation(OddsTitleTerm);
            // The standard header inserts StandardPrize followed by the translated premium coin
            // name.
            StandardTitleLabel.text = string.Format(LocalizationManager.GetTermTranslation(StandardTitleTerm), StandardPrize + " " + LocalizationManager.GetTermTranslation(PremiumCoinTerm));

            // Reward labels
            for (int indexReward = 0; indexReward < GameValues.RewardsInfo.CasinoStandard.Count; ++indexReward)
            {
                // Index i ties CasinoPremium[i], CasinoStandard[i] and the three label lists
                // together; the loop runs CasinoStandard.Count times, so each of these needs at
                // least that many entries.
                if (GameValues.RewardsInfo.CasinoPremium[indexReward].PowerUpType == GameplayInfo.PowerUpTypes.EarnPremiumCoin)
                    PremiumData[indexReward].text = GameValues.RewardsInfo.CasinoPremium[indexReward].ModifierValue + " " + LocalizationManager.GetTermTranslation(PremiumCoinTerm);
                else
                    PremiumData[indexReward].text = GameValues.RewardsInfo.CasinoPremium[indexReward].ModifierValue + "x " + LocalizationManager.GetTermTranslation(GameplayInfo.POWER_UP_TERMS[(int)GameValues.RewardsInfo.CasinoPremium[indexReward].PowerUpType]);
                // MarkAsChanged makes NGUI redraw the label with its new text.
                PremiumData[indexReward].MarkAsChanged();

                // Odds come only from the standard list and show as "1:" plus InverseOdds, so 50
                // becomes "1:50".
                OddsData[indexReward].text = "1:" + GameValues.RewardsInfo.CasinoStandard[indexReward].InverseOdds;

                if (GameValues.RewardsInfo.CasinoStandard[indexReward].PowerUpType == GameplayInfo.PowerUpTypes.EarnPremiumCoin)
                    StandardData[indexReward].text = GameValues.RewardsInfo.CasinoStandard[indexReward].ModifierValue + " " + LocalizationManager.GetTermTranslation(PremiumCoinTerm);
                else
                    StandardData[indexReward].text = GameValues.RewardsInfo.CasinoStandard[indexReward].ModifierValue + "x " + LocalizationManager.GetTermTranslation(GameplayInfo.POWER_UP_TERMS[(int)GameValues.RewardsInfo.CasinoStandard[indexReward].PowerUpType]);
                StandardData[indexReward].MarkAsChanged();
            }
        }

        void Update()
        {
            // The accept label is redrawn every frame.
            AcceptButtonLabel.MarkAsChanged();
        }

        #endregion

        public void OnChangeLanguage()
        {
            TranslateTable();
        }
    }
}
