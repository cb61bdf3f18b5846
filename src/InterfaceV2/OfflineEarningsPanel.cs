/*
 * Pays out money earned while the game was offline. OpenPanel fills the label from LevelManager's
 * OfflineIncomeMoney before the window tweens in. ClosePanel pays that amount out with a big coin
 * effect, zeroes it, marks it collected, adds one piggy bank buck and tweens the window out. The
 * _isOpen flag turns repeated open or close calls into no-ops, so the payout happens once per open
 * and close.
 */
using UnityEngine;

namespace InterfaceV2
{
	public class OfflineEarningsPanel : MenuPanel
	{
		[Header("OfflineEarningsPanel WindowTweener", order = 1)]
		public WindowTweener OfflineEarningsWindowTweener;

		[Header("OfflineEarningsPanel Labels", order = 1)]
		public UILabel OfflineEarningsPanelLabel;

		private bool _isOpen;

		#region MenuAbstract Override
		public override void OpenPanel()
		{
			if (!_isOpen)
			{
				_isOpen = true;
				UpdateValues();
				OfflineEarningsWindowTweener.OpenPanel();
			}
		}

		public override bool IsOpen()
		{
			return _isOpen;
		}

		public override void ClosePanel()
		{
			if (_isOpen)
			{
				HUDManager.SINGLETON.DrawBigCoin(LevelManager.SINGLETON.OfflineIncomeMoney, Color.green, true, false);
				// The reset comes after DrawBigCoin, so the coin effect is given the amount before
				// it is zeroed.
				LevelManager.SINGLETON.OfflineIncomeMoney = (Money)0f;
				LevelManager.SINGLETON.RecolectedIncomeMoney = true;
				HUDManager.SINGLETON.AddBucksPiggyBank(1);
				HUDManager.SINGLETON.OpenPiggyBankReminderPanel();
				LevelManager.SINGLETON.DisableOfflineIcon();
				HUDManager.SINGLETON.UpdateDronLauncher();

				HUDManager.SINGLETON.PlayCoinParticles();

				OfflineEarningsWindowTweener.ClosePanel();

				_isOpen = false;
			}
		}

		public override void UpdateValues()
		{
			OfflineEarningsPanelLabel.text = (string)LevelManager.SINGLETON.OfflineIncomeMoney;
		}

		#endregion

	}
}
