/*
 * Shows the reward for reaching a paywall tier and then grants it. OpenPanel takes the tier level
 * and its PaywallItemInfo and sets from them the reward sprite, the lock and unlock markers, the
 * section colours, the room preview, the ticket count and the localized labels. AcceptReward reads
 * the reward from PaywallManager's current level item info rather than from the stored info. It
 * adds the room item, tickets and casino coin, then calls Claim. ClosePanel only tweens the window
 * out, and _isOpen guards both opening and closing against repeats.
 */
using System.Collections.Generic;
using UnityEngine;

namespace InterfaceV2
{
	public class PaywallRewardPanel : MenuPanel
	{
		[SerializeField]
		private WindowTweener _windowTweener;
		[SerializeField]
		private UISprite _rewardSprite;
		[SerializeField]
		private List<UISprite> _rewardLockSprite;
		[SerializeField]
		private List<UISprite> _rewardUnlockSprite;
		[SerializeField]
		private List<UISprite> _sections;
		[SerializeField]
		private UILabel _roomNameLabel;
		[SerializeField]
		private UILabel _rewardHeaderLabel;
		[SerializeField]
		private UILabel _congratulationsHeaderLabel;
		[SerializeField]
		private UILabel _congratulationsLabel;
		[SerializeField]
		private UILabel _headerLabel;
		[SerializeField]
		private UILabel _buttonLabel;
		[SerializeField]
		private UILabel _jackpotLabel;
		[SerializeField]
		private UISprite _roomSprite;
		[SerializeField]
		private UILabel _casinoTicketsLabel;

		private PaywallItemInfo _paywallInfo;

		private bool _isOpen;

		// Use this for initialization
		private void Start()
		{
			// Marker 0 is always shown as unlocked, and the loop in OpenPanel starts at 1 so it
			// never changes this.
			_rewardLockSprite[0].gameObject.SetActive(false);
			_rewardUnlockSprite[0].gameObject.SetActive(true);
		}

		public void OpenPanel(PaywallItem.PaywallLevel paywallLevel, PaywallItemInfo paywallInfo)
		{
			if (!_isOpen)
			{
				_isOpen = true;

				_paywallInfo = paywallInfo;

				// Uses the next tier's sprite, except at the last sprite, where the level itself is
				// the index.
				_rewardSprite.spriteName = Constants.PaywallConstantInfo.PaywalllItemSpriteNames[((int)paywallLevel + 1 == Constants.PaywallConstantInfo.PaywalllItemSpriteNames.Length) ? (int)paywallLevel : (int)paywallLevel + 1];
				// With Free, MakePixelPerfect sizes the widget to the sprite's native size.
				// Switching to BasedOnHeight and then setting height 365 scales the width so that
				// the sprite's own proportions are kept.
				_rewardSprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
				_rewardSprite.MakePixelPerfect();
				_rewardSprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
				_rewardSprite.height = 365;

				// Markers 1 through level + 1 show as unlocked. For example, level 2 unlocks
				// markers 1 to 3 and locks marker 4 onward. The count comes from
				// _rewardLockSprite, so _rewardUnlockSprite needs at least as many entries.
				for (int i = 1; i < _rewardLockSprite.Count; i++)
				{
					if (i <= (int)paywallLevel + 1)
					{
						_rewardUnlockSprite[i].gameObject.SetActive(true);
						_rewardLockSprite[i].gameObject.SetActive(false);
					}
					else
					{
						_rewardUnlockSprite[i].gameObject.SetActive(false);
						_rewardLockSprite[i].gameObject.SetActive(true);
					}
				}

				// Sections 0 through level turn green, one fewer than the unlocked markers. For
				// example, level 2 colours sections 0 to 2.
				for (int i = 0; i < _sections.Count; i++)
				{
					if (i <= (int)paywallLevel)
					{
						_sections[i].color = Color.green;
					}
					else
					{
						_sections[i].color = Constants.PaywallConstantInfo.SectionUnlocked;
					}
				}

				_roomNameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(Constants.RoomInfo.RoomElementTermName[paywallInfo.RoomRewardID]);
				_rewardHeaderLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("2_6/PaywallReward");
				_congratulationsHeaderLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("2_6/PaywallRewardTitle");
				_congratulationsLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("2_6/PaywallRewardDescription");
				// The header uses the company name at index level + 1, which is the next tier.
				_headerLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(Constants.PaywallConstantInfo.I2LocPaywallPrefix + Constants.PaywallConstantInfo.PaywallCompanyNames[(int)paywallLevel + 1]);
				_buttonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("2_6/PaywallAccept");
				_jackpotLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("2_6/PaywallJackPot");
				_roomSprite.spriteName = Constants.RoomInfo.RoomElementSpriteName[paywallInfo.RoomRewardID];
				_casinoTicketsLabel.text = "x" + paywallInfo.CasionoTicketReward;

				_windowTweener.OpenPanel();
			}
		}

		public void AcceptReward()
		{
			// The room item is flagged as premium-bought, and the menu is closed, only when
			// RoomRewardID is within ItemsBought. Tickets, the coin spawn, the room switch and
			// Claim all run in either case.
			if (PaywallManager.SINGLETON.GetCurrentLevelItemInfo().RoomRewardID >= 0 && PaywallManager.SINGLETON.GetCurrentLevelItemInfo().RoomRewardID < LevelManager.SINGLETON.RoomController.ItemsBought.Count)
			{
				LevelManager.SINGLETON.RoomController.ItemsBoughtWithPremium[Constants.RoomInfo.GetRoomID(PaywallManager.SINGLETON.GetCurrentLevelItemInfo().RoomRewardID)] = true;
				HUDManager.SINGLETON.CloseMenuPanel();
			}

			HUDManager.SINGLETON.SlotsTabFull.AddSpins(PaywallManager.SINGLETON.GetCurrentLevelItemInfo().CasionoTicketReward, false);
			HUDManager.SINGLETON.PlayCasinoTicketsParticles();

			LevelManager.SINGLETON.SpawnCasinoCoin(PaywallManager.SINGLETON.GetCurrentLevelItemInfo().CasionoTicketReward);

			RoomElementHandlerManager.SINGLETON.SwitchRoomElement(PaywallManager.SINGLETON.GetCurrentLevelItemInfo().RoomRewardID);

			// Claim comes last, after every read of GetCurrentLevelItemInfo in this method.
			PaywallManager.SINGLETON.Claim();
		}

		public void ClosePanel()
		{
			if (_isOpen)
			{
				_windowTweener.ClosePanel();

				_isOpen = false;
			}
		}
	}
}
