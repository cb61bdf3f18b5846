/*
 * Popup describing a mail reward's power-up before it is taken. UpdateValues must store the
 * message first, because OpenPanel and ThrowReward look up the reward in
 * GameValues.RewardsInfo.Mails by that message's ChosenRewardIndex. OpenPanel fills the name,
 * icon, multiplier and ad icon, shows either the direct-effect or the timed-effect widget by
 * power-up type, then plays the open tween. ThrowReward logs premium-coin rewards, closes the
 * message panel and hands the reward back to the message.
 */
using Constants;
using InterfaceV2;
using UnityEngine;

public class MultiplyPowerUpPanel : MonoBehaviour
{
	private WindowTweener _tweener;

	private MessageTab _message;

	public UILabel PowerUpName;

	public UISprite PowerUpSprite;

	public UILabel PowerUpMultiplier;

	public GameObject DirectEffectWidget;

	public UILabel DirectEffectLabel;

	public GameObject TimeEffectWidget;

	public UILabel ModifierEffectLabel;

	public UILabel TimeEffectLabel;

	public UISprite AdIcon;

	private void Awake()
	{
		_tweener = base.GetComponent<WindowTweener>();
	}

	public void UpdateValues(MessageTab message)
	{
		_message = message;
	}

	public void OpenPanel()
	{
		Reward reward = GameValues.RewardsInfo.Mails[_message.ChosenRewardIndex];
		PowerUpSprite.spriteName = reward.SpriteName;
		PowerUpMultiplier.text = "x" + reward.Multiplier;
		// MultiplyAdType 0 shows the video-ad icon; any other value shows the static-ad icon.
		if (reward.MultiplyAdType == 0)
		{
			AdIcon.spriteName = "icon_AdsVideo";
		}
		else
		{
			AdIcon.spriteName = "icon_AdsStatic";
		}
		// Premium coin and special delivery show a single multiplier; the other three show a
		// modifier and a duration in seconds. A type with no case here keeps the name, labels and
		// widgets from the previous opening.
		switch (reward.PowerUpType)
		{
		case GameplayInfo.PowerUpTypes.EarnPremiumCoin:
			PowerUpName.text = I2.Loc.LocalizationManager.GetTermTranslation("Cards/Card2Title");
			DirectEffectLabel.text = "x" + reward.ModifierValue;
			DirectEffectWidget.SetActive(true);
			TimeEffectWidget.SetActive(false);
			break;
		case GameplayInfo.PowerUpTypes.TapMultiplier:
			PowerUpName.text = I2.Loc.LocalizationManager.GetTermTranslation("Cards/Card3Title");
			ModifierEffectLabel.text = reward.ModifierValue + " taps";
			TimeEffectLabel.text = reward.Duration + " secs";
			DirectEffectWidget.SetActive(false);
			TimeEffectWidget.SetActive(true);
			break;
		case GameplayInfo.PowerUpTypes.IncreaseInvestment:
			PowerUpName.text = I2.Loc.LocalizationManager.GetTermTranslation("Cards/Card4Title");
			ModifierEffectLabel.text = "x" + reward.ModifierValue;
			TimeEffectLabel.text = reward.Duration + " secs";
			DirectEffectWidget.SetActive(false);
			TimeEffectWidget.SetActive(true);
			break;
		case GameplayInfo.PowerUpTypes.AutoTap:
			PowerUpName.text = I2.Loc.LocalizationManager.GetTermTranslation("Store/StoreProductTurboMinerTitle");
			ModifierEffectLabel.text = reward.ModifierValue + " taps/s";
			TimeEffectLabel.text = reward.Duration + " secs";
			DirectEffectWidget.SetActive(false);
			TimeEffectWidget.SetActive(true);
			break;
		case GameplayInfo.PowerUpTypes.SpecialDelivery:
			PowerUpName.text = I2.Loc.LocalizationManager.GetTermTranslation("Store/StoreProductSpecialDeliveryTitle");
			DirectEffectLabel.text = "x" + reward.ModifierValue;
			DirectEffectWidget.SetActive(true);
			TimeEffectWidget.SetActive(false);
			break;
		}
		_tweener.OpenPanel();
	}

	public bool IsOpen()
	{
		return _tweener.IsOpen;
	}

	public void ClosePanel()
	{
		_tweener.ClosePanel();
	}

	public void ThrowReward()
	{
		if (GameValues.RewardsInfo.Mails[_message.ChosenRewardIndex].PowerUpType == GameplayInfo.PowerUpTypes.EarnPremiumCoin)
		{
			// Sends the coins won and the expected total, current coins plus reward, both
			// truncated to int, e.g. 120 held and 30 won send 30 and 150.
			GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("Mail", (int)GameValues.RewardsInfo.Mails[_message.ChosenRewardIndex].ModifierValue, (int)(LevelManager.SINGLETON.CurrentPremiumCoins + GameValues.RewardsInfo.Mails[_message.ChosenRewardIndex].ModifierValue));
		}
		HUDManagerV2.SINGLETON.ClosePanel(HUDManagerV2.PanelType.MessagePanel);
		_message.ThrowReward(false);
	}
}
