/*
 * Drives the shop menu. UpdateValues reads store prices from PurchasesServer and multiplier and
 * power-up state from LevelManager and PowerUpManager, then shows, hides or disables the purchase
 * rows and lays out the table again. Awake caches the table, its rows and the shared
 * not-enough-premium panel. Update passes those cached rows to OptimizeRowWidgets every frame.
 * OpenReadySkipPanel compares the premium coin balance with the tap multiplier's price. It either
 * opens the ready-skip panel at once or opens the not-enough-premium panel with the ready-skip
 * call registered to run after a purchase.
 */
using Constants;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InterfaceV2
{
	public class ShopPanel : MenuPanel
	{
	    #region PUBLIC ATTRIBUTES

        public Color DisableColor;
        /// <summary>
        /// Row holding the coin and bucks multiplier offers; UpdateCoinsAndBucks collapses it to
        /// zero height when none of its buttons stays enabled.
        /// </summary>
        public Transform x2Row;
		public Transform Coinsx2, Coinsx3, Bucksx2;
		public UILabel Coinsx2Label, Coinsx3Label, Bucksx2Label;
		public Transform AutoTap, AutoTapx2, AutoTapx3;
		public UILabel AutoTapPriceLabel, AutoTapx2PriceLabel, AutoTapx3PriceLabel;
		public string WindfallTerm;
		public EditorPowerUp WindfallPowerUp;
        public UILabel WindfallDescriptionLabel;
		public Transform TurboTap, SpecialDelivery, InvestmentMultiplier;

		public ReadySkipPanel ReadySkip;
        public EditorPowerUp TapMultiplier;

        /// <summary>
        /// Pairs an in-app product id with the label that shows its store price; UpdateBillValues
        /// fills one label per entry.
        /// </summary>
        [Serializable]
		public class CoinsPanelInfo
		{
			public GameInfo.InApps.Ids ProductID;
			public UILabel ProductPriceLabel;
		}

		public List<CoinsPanelInfo> BillItemsInfo = new List<CoinsPanelInfo>();

	    #endregion


	    #region PRIVATE ATTRIBUTES

        private UITable _shopParentTable;
        private List<Transform> _rows;
	    /// <summary>
	    /// Height given back to the x2Row widget when it is shown again, because collapsing the row
	    /// sets its height to 0.
	    /// </summary>
	    public int x2RowWidgetHeight;
        private WindowTweener NotEnoughPremiumPanel;
	    private UILabelLocalizedWithValues _notEnoughPremiumLocalizer;

	    #endregion


	    #region MONOBEHAVIOUR METHODS

        void Awake()
		{
			// Awake must run before UpdateValues or Update touch the cached table and rows. The
			// panel lookup walks a fixed hierarchy path under "UI Root" and throws if any step is
			// missing.
			_shopParentTable = GetComponentInChildren<UITable>();
		    _rows = _shopParentTable.GetChildList();
		    NotEnoughPremiumPanel = GameObject.Find("UI Root").transform.Find("GameplayHUD").Find("Panels").Find("12NotEnoughPremiumPanel").GetComponent<WindowTweener>();
		    _notEnoughPremiumLocalizer = NotEnoughPremiumPanel.transform.Find("DescriptionLabel").GetComponent<UILabelLocalizedWithValues>();
		}

        void Update()
        {
            // Works only on the rows captured in Awake, so rows added to the table later are not
            // included.
            OptimizeRowWidgets(_shopParentTable, _rows, 2, null);
        }
        
        void OnDestroy()
		{
			BillItemsInfo.Clear();
			BillItemsInfo = null;
		}

        #endregion


	    #region PUBLIC METHODS

        public override void UpdateValues()
        {
            UpdateCoinsAndBucks();
            UpdateAutoTapValues();
            UpdateWindfallValues();
            UpdatePowerupValues();
            UpdateBillValues();
            // Reposition comes last so the table lays out after rows have been toggled and x2Row's
            // height has changed.
            _shopParentTable.Reposition();
        }

        public void UpdateCoinsAndBucks()
        {
		    // Each product key is the fixed prefix followed by the enum member's name.
		    string moneyKey = "com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.doublecoins;
			Coinsx2Label.text = PurchasesServer.SINGLETON.GetProductPrice(moneyKey);
            moneyKey = "com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.triplecoins;
            Coinsx3Label.text = PurchasesServer.SINGLETON.GetProductPrice(moneyKey);
            moneyKey = "com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.doublebucks;
            Bucksx2Label.text = PurchasesServer.SINGLETON.GetProductPrice(moneyKey);
            
            // The multiplier is a float, so it is matched within 0.1 instead of by equality; a
            // value of 2.0 sets only multiplier2IsEnabled.
            bool multiplier2IsEnabled = Mathf.Abs(LevelManager.SINGLETON.MoneyDoubleMultiplier - 2f) < 0.1f;
            bool multiplier3IsEnabled = Mathf.Abs(LevelManager.SINGLETON.MoneyDoubleMultiplier - 3f) < 0.1f;
            // Multiplier 1 shows the x2 offer and hides x3. Multiplier 2 swaps to x3 with its
            // button enabled. Multiplier 3 keeps x3 visible but disables its button.
            Coinsx2.gameObject.SetActive(!multiplier2IsEnabled && !multiplier3IsEnabled);
            Coinsx3.gameObject.SetActive(multiplier2IsEnabled || multiplier3IsEnabled);
		    // SetActiveWidget returns the flag it applied, so these two bools tell whether any
		    // button in the row is still usable.
		    bool multiplierRowHasWidget = SetActiveWidget(Coinsx3, !multiplier3IsEnabled);
            bool premiumMultiplierRowHasWidget = SetActiveWidget(Bucksx2, LevelManager.SINGLETON.PremiumDoubleMultiplier == 1);
            // Setting both the Y scale and the widget height to zero lets the table's Reposition
            // close the gap left by the row.
            if (!multiplierRowHasWidget && !premiumMultiplierRowHasWidget)
            {
                x2Row.localScale = new Vector3(1f, 0f, 1f);
                x2Row.GetComponent<UIWidget>().height = 0;
		    }
		    else
		    {
                x2Row.localScale = new Vector3(1f, 1f, 1f);
                x2Row.GetComponent<UIWidget>().height = x2RowWidgetHeight;
            }
		}

        public void UpdateAutoTapValues()
        {
            AutoTapPriceLabel.text = PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.autotap);
			AutoTapx2PriceLabel.text = PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.autotap2);
			AutoTapx3PriceLabel.text = PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.autotap3);

            // Without HoldBonus, or with a multiplier other than 1, 2 or 3, only the base offer
            // shows. Multiplier 1 shows x2, and 2 shows x3. Multiplier 3 shows x3 with its button
            // disabled and returns early.
            if (LevelManager.SINGLETON.HoldBonus && LevelManager.SINGLETON.HoldBonusMultiplier == 1)
            {
				AutoTap.gameObject.SetActive(false);
				AutoTapx2.gameObject.SetActive(true);
				AutoTapx3.gameObject.SetActive(false);
			}
            else if (LevelManager.SINGLETON.HoldBonus && LevelManager.SINGLETON.HoldBonusMultiplier == 2)
            {
				AutoTap.gameObject.SetActive(false);
				AutoTapx2.gameObject.SetActive(false);
				AutoTapx3.gameObject.SetActive(true);
			}
            else if (LevelManager.SINGLETON.HoldBonus && LevelManager.SINGLETON.HoldBonusMultiplier == 3)
            {
				AutoTap.gameObject.SetActive(false);
				AutoTapx2.gameObject.SetActive(false);
				AutoTapx3.gameObject.SetActive(true);
				SetActiveWidget(AutoTapx3, false);
				return;
            }
            else
            {
				AutoTap.gameObject.SetActive(true);
				AutoTapx2.gameObject.SetActive(false);
				AutoTapx3.gameObject.SetActive(false);
			}
		}

        private void UpdateWindfallValues()
        {
		    // With no positive base total, the prize base is the power-up's modifier alone.
		    // Otherwise it is the average of the base total and the miner's increase, times the
		    // modifier. For example, 100 and 300 with modifier 10 give 2000.
		    Money minimumPrize = InvestmentsManager.SINGLETON.BaseTotalAmount <= (Money)0f ? (Money)WindfallPowerUp.ModifierValue :
		        ((InvestmentsManager.SINGLETON.BaseTotalAmount +
                LevelManager.SINGLETON.PickMiner.CurrentIncreaseValue) / 2f) * WindfallPowerUp.ModifierValue;
            // CoinBonus is a percentage: 2000 with a bonus of 25 becomes 2500, and a money
            // multiplier of 2 then makes it 5000.
            minimumPrize += minimumPrize * (LevelManager.SINGLETON.CoinBonus / 100f);
            minimumPrize *= LevelManager.SINGLETON.MoneyDoubleMultiplier;
            // The translated term is a format string whose {0} receives the prize's short value.
            WindfallDescriptionLabel.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation(WindfallTerm), minimumPrize .ShortValue);
		}

        public void UpdatePowerupValues()
		{
			// Each power-up button is enabled only while that power-up is not active; the
			// investment multiplier checks its remaining duration.
			SetActiveWidget(TurboTap, !LevelManager.SINGLETON.TurboMiner);
			SetActiveWidget(SpecialDelivery, !LevelManager.SINGLETON.SpecialDelivery);
			SetActiveWidget(InvestmentMultiplier, !(PowerUpManager.SINGLETON.IncreaseInvestmentDurationLeft > 0f));
		}

        private void UpdateBillValues()
        {
            // Each entry's label gets the store price for the prefix plus that entry's product id
            // name.
            for (int i = 0; i < BillItemsInfo.Count; ++i)
                BillItemsInfo[i].ProductPriceLabel.text = PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." + BillItemsInfo[i].ProductID.ToString());
        }

        public void OpenReadySkipPanel()
        {
            // The shortfall is the price minus current premium coins; zero or less means the
            // player can afford it.
            int totalPrice = TapMultiplier.GetComponent<PremiumBuyableItem>().Price - LevelManager.SINGLETON.CurrentPremiumCoins;

            if(totalPrice > 0)
            {
                _notEnoughPremiumLocalizer.CopyToLabel(totalPrice.ToString());
                // After premium coins are bought through that panel, the ready-skip panel opens
                // without a second tap.
                NotEnoughPremiumPanel.GetComponent<NotEnoughPremiumPanel>().RegisterActionToCallAfterPurchase(DoOpenReadySkipPanel);
                NotEnoughPremiumPanel.OpenPanel();
            }
            else
            {
                DoOpenReadySkipPanel();
            }
        }

        /// <summary>
        /// Shows the shared panel with caller-supplied amount text and registers no follow-up
        /// action.
        /// </summary>
        public void OpenNotEnoughMoneyPanel(string money)
        {
            _notEnoughPremiumLocalizer.CopyToLabel(money);
            NotEnoughPremiumPanel.OpenPanel();
        }
        
        #endregion


	    #region PRIVATE METHODS

        private bool SetActiveWidget(Transform w, bool isActive)
		{
		    // Only the first UIButton found, inactive children included, is toggled, and this
		    // throws if the widget has none.
		    w.gameObject.GetComponentsInChildren<UIButton>(true)[0].isEnabled = isActive;
			return isActive;
		}

        private void DoOpenReadySkipPanel()
        {
            // Opens with the tap multiplier's duration and modifier value.
            ReadySkip.OpenPanel(TapMultiplier.Duration, TapMultiplier.ModifierValue);
        }

        #endregion
    }
}
