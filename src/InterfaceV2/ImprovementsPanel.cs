using UnityEngine;

namespace InterfaceV2
{
	/// <summary>
	/// Pick ("counting machine") upgrade: shows the current and next level with their tap values and
	/// the next level's price, and buys the next level with money up to the cap the paywall sets.
	/// </summary>
	public class ImprovementsPanel : MenuPanel
	{
		public UILabel LevelLabel, IncreaseLabel, PriceLabel;
		public UIButton BuyButton;

		public override void UpdateValues()
		{
			PickMiner pick = LevelManager.SINGLETON.PickMiner;
			if (IsCapped())
			{
				LevelLabel.text = pick.CurrentLevelName;
				IncreaseLabel.text = pick.CurrentIncreaseValue;
			}
			else
			{
				LevelLabel.text = pick.CurrentLevelName + " > " + pick.NextLevelName;
				IncreaseLabel.text = pick.CurrentIncreaseValue + " > " + pick.NextIncreaseValue;
			}
			UpdatePricesLabels();
		}

		public void UpdatePricesLabels()
		{
			bool capped = IsCapped();
			PriceLabel.text = capped ? string.Empty : (string)LevelManager.SINGLETON.PickMiner.NextLevelPrice;
			BuyButton.isEnabled = !capped;
		}

		public void UpdateOnChangeLanguage()
		{
			UpdateValues();
		}

		/// <summary>
		/// Buy button (disabled at the cap); with too little money the shortfall window opens.
		/// </summary>
		public void BuyPick()
		{
			if (LevelManager.SINGLETON.BuyPick())
			{
				// Room elements unlock by pick level.
				HUDManager.SINGLETON.UpdateRoomButtonsState(true);
				UpdateValues();
			}
			else
			{
				HUDManager.SINGLETON.InvestmentsPanel.OpenNotEnoughMoneyPanel(LevelManager.SINGLETON.PickMiner.NextLevelPrice - LevelManager.SINGLETON.CurrentMoney);
			}
		}

		/// <summary>
		/// The current paywall tier sets the cap (75 while the paywall is off); a finished paywall
		/// leaves only the end of the level table.
		/// </summary>
		private static bool IsCapped()
		{
			int tableEnd = GameValues.CountingMachineInfo.IncrementPerLevel.Count;
			int cap = PaywallManager.SINGLETON.IsCompleted ? tableEnd : Mathf.Min(PaywallManager.SINGLETON.CountingMachineMaximumLevel, tableEnd);
			return LevelManager.SINGLETON.PickMiner.CurrentLevel >= cap;
		}
	}
}
