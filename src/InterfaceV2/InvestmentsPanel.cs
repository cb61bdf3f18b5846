using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

namespace InterfaceV2
{
	/// <summary>
	/// Investments menu: one row per GameValues.InvestmentsInfo entry, built from InvestmentRowPrefab
	/// under the panel's UITable, with the paywall cards of PaywallManager placed after the last
	/// investment of each tier. Only the investments the paywall has opened are shown. A row buys one
	/// unit with money, or raises the investment's offline income level with bucks.
	/// </summary>
	public class InvestmentsPanel : MenuPanel
	{
		/// <summary>
		/// Children looked up by name: TitleLabel, QuantityLabel, IncomeLabel, OfflineLabel (UILabel),
		/// BuyButton and OfflineButton (UIButton), each button with a PriceLabel child (UILabel).
		/// </summary>
		public GameObject InvestmentRowPrefab;
		/// <summary>
		/// Money shortfall window; its DescriptionLabel child carries a UILabelLocalizedWithValues.
		/// </summary>
		public WindowTweener NotEnoughMoneyPanel;
		public PaywallRewardPanel PaywallRewardPanel;

		private class Row
		{
			public GameObject Root, OfflineButton;
			public UILabel Title, Quantity, Income, Offline, Price, OfflinePrice;
		}

		private UITable _table;
		private List<Row> _rows;
		private List<GameObject> _paywallRows;
		private UILabelLocalizedWithValues _notEnoughMoneyLocalizer;

		/// <summary>
		/// Built on first use rather than in Awake, since the callers may reach the panel while it is
		/// still inactive, and PaywallManager must be awake before its cards are added.
		/// </summary>
		private void BuildRows()
		{
			if (_rows != null)
			{
				return;
			}
			_table = GetComponentsInChildren<UITable>(true)[0];
			_rows = new List<Row>();
			_paywallRows = new List<GameObject>();
			for (int i = 0; i < GameValues.InvestmentsInfo.InvList.Count; i++)
			{
				GameObject go = NGUITools.AddChild(_table.gameObject, InvestmentRowPrefab);
				// Even numbers leave room for a paywall card after any row when the table sorts by
				// name.
				go.name = (i * 2).ToString("D3") + "Investment";
				Transform t = go.transform;
				Row row = new Row();
				row.Root = go;
				row.Title = t.Find("TitleLabel").GetComponent<UILabel>();
				row.Quantity = t.Find("QuantityLabel").GetComponent<UILabel>();
				row.Income = t.Find("IncomeLabel").GetComponent<UILabel>();
				row.Offline = t.Find("OfflineLabel").GetComponent<UILabel>();
				row.Price = t.Find("BuyButton").Find("PriceLabel").GetComponent<UILabel>();
				row.OfflineButton = t.Find("OfflineButton").gameObject;
				row.OfflinePrice = row.OfflineButton.transform.Find("PriceLabel").GetComponent<UILabel>();
				AddClick(t.Find("BuyButton"), "BuyInvestment", i);
				AddClick(row.OfflineButton.transform, "RaiseOfflineLevel", i);
				_rows.Add(row);
			}
			TryAddPaywalls();
		}

		private void AddClick(Transform button, string method, int id)
		{
			EventDelegate click = new EventDelegate(this, method);
			click.parameters[0].value = id;
			button.GetComponent<UIButton>().onClick.Add(click);
		}

		/// <summary>
		/// Adds the paywall cards not added yet. PaywallManager.Add returns null while the paywall is
		/// locked, so a later call (after a game reset unlocks it) adds them then.
		/// </summary>
		public void TryAddPaywalls()
		{
			BuildRows();
			int added = _paywallRows.Count;
			for (int i = added; i < GameValues.PaywallInfo.Data.Count; i++)
			{
				GameObject go = PaywallManager.SINGLETON.Add(i, _table.gameObject);
				if (go == null)
				{
					break;
				}
				go.name = (GameValues.PaywallInfo.Data[i].PreviousUnlockedInversion * 2 - 1).ToString("D3") + "Paywall";
				_paywallRows.Add(go);
			}
			if (_paywallRows.Count > added)
			{
				PaywallManager.SINGLETON.UpdateValues();
			}
		}

		/// <summary>
		/// Shows the investments and paywall cards the current paywall tier allows, and opens the
		/// tier's card once all of its investments are owned.
		/// </summary>
		public void UnlockInvestments()
		{
			BuildRows();
			PaywallManager paywall = PaywallManager.SINGLETON;
			int unlocked = UnlockedInvestmentsCount();
			for (int i = 0; i < _rows.Count; i++)
			{
				_rows[i].Root.SetActive(i < unlocked);
			}
			for (int i = 0; i < _paywallRows.Count; i++)
			{
				_paywallRows[i].SetActive(i <= (int)paywall.CurrentLevel);
			}
			if (paywall.IsUnlocked && !paywall.IsCompleted && paywall.Count > (int)paywall.CurrentLevel
				&& paywall.CurrentStatus == PaywallItem.PaywallState.LOCKED && InvestmentsManager.SINGLETON.HasBoughtPaywallInvestments())
			{
				paywall.UnlockItem();
			}
			_table.Reposition();
		}

		public override void UpdateValues()
		{
			UnlockInvestments();
			string perSecond = "/" + LocalizationManager.GetTermTranslation(HUDManager.SINGLETON.PerSecTerm);
			for (int i = 0; i < _rows.Count; i++)
			{
				InvestmentItem item = GameValues.InvestmentsInfo.InvList[i];
				Row row = _rows[i];
				row.Title.text = LocalizationManager.GetTermTranslation(string.Format(InvestmentsManager.SINGLETON.InvestmentTitleTerm, i + 1));
				row.Quantity.text = "x" + item.CurrentQuantity;
				row.Income.text = item.IncrementPerUnit + perSecond;
				row.Offline.text = item.OfflinePercent[item.CurrentOfflineIncomeLevel] + "%";
				row.OfflineButton.SetActive(CanRaiseOfflineLevel(item));
			}
			UpdatePricesLabels();
		}

		public void UpdatePricesLabels()
		{
			BuildRows();
			for (int i = 0; i < _rows.Count; i++)
			{
				InvestmentItem item = GameValues.InvestmentsInfo.InvList[i];
				// The price is only computed once the quantity is loaded or set.
				if ((object)item.Price == null)
				{
					item.RecalculatePrice();
				}
				_rows[i].Price.text = item.Price;
				_rows[i].Price.color = item.Price <= LevelManager.SINGLETON.CurrentMoney ? Color.white : Color.red;
				_rows[i].OfflinePrice.text = item.OfflinePremiumPrice.ToString();
				_rows[i].OfflinePrice.color = item.OfflinePremiumPrice <= LevelManager.SINGLETON.CurrentPremiumCoins ? Color.white : Color.red;
			}
		}

		public void UpdateOnChangeLanguage()
		{
			UpdateValues();
		}

		/// <summary>
		/// Buy button of row id: one more unit paid with money, or the shortfall window.
		/// </summary>
		public void BuyInvestment(int id)
		{
			BuildRows();
			if (LevelManager.SINGLETON.BuyInvestment(id))
			{
				UpdateValues();
			}
			else
			{
				OpenNotEnoughMoneyPanel(GameValues.InvestmentsInfo.InvList[id].Price - LevelManager.SINGLETON.CurrentMoney);
			}
		}

		/// <summary>
		/// Offline button of row id: one offline income level up, paid with OfflinePremiumPrice bucks,
		/// or the bucks shortfall window of the shop.
		/// </summary>
		public void RaiseOfflineLevel(int id)
		{
			InvestmentItem item = GameValues.InvestmentsInfo.InvList[id];
			if (LevelManager.SINGLETON.BuyWithPremiumCoin(item.OfflinePremiumPrice))
			{
				item.CurrentOfflineIncomeLevel++;
				InGameAchievementManager.SINGLETON.InvestmentLevelUp();
				UpdateValues();
			}
			else
			{
				HUDManager.SINGLETON.ShopPanel.OpenNotEnoughMoneyPanel((item.OfflinePremiumPrice - LevelManager.SINGLETON.CurrentPremiumCoins).ToString());
			}
		}

		public void OpenNotEnoughMoneyPanel(string missingMoney)
		{
			if (_notEnoughMoneyLocalizer == null)
			{
				_notEnoughMoneyLocalizer = NotEnoughMoneyPanel.transform.Find("DescriptionLabel").GetComponent<UILabelLocalizedWithValues>();
			}
			// Opened first so the label has woken up before it is filled.
			NotEnoughMoneyPanel.OpenPanel();
			_notEnoughMoneyLocalizer.CopyToLabel(missingMoney);
		}

		/// <summary>
		/// With the paywall off or finished every investment is open; otherwise those before the
		/// current tier's card.
		/// </summary>
		private static int UnlockedInvestmentsCount()
		{
			PaywallManager paywall = PaywallManager.SINGLETON;
			if (!paywall.IsUnlocked || paywall.IsCompleted)
			{
				return GameValues.InvestmentsInfo.InvList.Count;
			}
			return GameValues.PaywallInfo.Data[(int)paywall.CurrentLevel].PreviousUnlockedInversion;
		}

		/// <summary>
		/// Only an owned investment earns offline, and OfflinePercent holds the last level.
		/// </summary>
		private static bool CanRaiseOfflineLevel(InvestmentItem item)
		{
			return item.CurrentQuantity > 0 && item.CurrentOfflineIncomeLevel < item.OfflinePercent.Length - 1;
		}
	}
}
