/*
 * Shows the reward of a mail message before it is claimed, then claims it. UpdateValues stores the
 * message. OpenPanel looks up the message's reward in GameValues.RewardsInfo.Mails by
 * ChosenRewardIndex and writes colored, optionally multiplied values into the labels. ThrowReward
 * recomputes the same amount for analytics, closes the message panel and passes the multiply
 * choice to the message. UpdateValues must run before either of the others.
 */
using UnityEngine;

public class ConfirmPowerUpPanel : MonoBehaviour 
{
    WindowTweener _tweener;
    InterfaceV2.MessageTab _message;
    /// <summary>
    /// Set by OpenPanel and read again by ThrowReward, so both use the same multiplier.
    /// </summary>
    bool _multiply;

    public UILabel PowerUpName;
    public UISprite PowerUpSprite;
    public GameObject DirectEffectWidget;
    public UILabel DirectEffectLabel;
    public GameObject TimeEffectWidget;
    public UILabel ModifierEffectLabel;
    public UILabel TimeEffectLabel;

    public Color TextColor;
    public Color MultipliedTextColor;

    /// <summary>
    /// Hex colors without '#' for NGUI [RRGGBB] tags: values use the normal or multiplied color,
    /// units always use TextColor.
    /// </summary>
    string _valuesColor;
    string _unitsColor;

    void Awake()
    {
        _tweener = GetComponent<WindowTweener>();
    }

    void Start()
    {
        // Lets these labels interpret the color tags written by OpenPanel.
        DirectEffectLabel.supportEncoding = true;
        ModifierEffectLabel.supportEncoding = true;
        TimeEffectLabel.supportEncoding = true;
    }

    public void UpdateValues(InterfaceV2.MessageTab message)
    {
        _message = message;
    }
    public void OpenPanel(bool multiply)
    {
        _multiply = multiply;
        InterfaceV2.Reward reward = GameValues.RewardsInfo.Mails[_message.ChosenRewardIndex];

        PowerUpSprite.spriteName = reward.SpriteName;
        // Multiplying scales both amount and time: ModifierValue 5, Duration 30 and Multiplier 2
        // show x10 and 60 secs.
        int multiplier = 1;
        if (_multiply)
        {
            multiplier = reward.Multiplier;
            SetTextColor(MultipliedTextColor);
        }
        else
            SetTextColor(TextColor);

        _unitsColor = ToRGBHex(TextColor);

        float value = reward.ModifierValue * multiplier;
        float time = reward.Duration * multiplier;
        string description = string.Empty;
        // Types without a case leave the name, labels and widgets as the previous opening set
        // them; only the sprite changes.
        switch (reward.PowerUpType)
        {
            case Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin:
                PowerUpName.text = I2.Loc.LocalizationManager.GetTermTranslation("Cards/Card2Title");

                // Premium coins show only a direct amount, and the timed widget is hidden.
                description = string.Format("[{0}]{1}{2}[-]", _valuesColor, 'x', value.ToString());
                DirectEffectLabel.text = description;

                DirectEffectWidget.SetActive(true);
                TimeEffectWidget.SetActive(false);

                break;
            case Constants.GameplayInfo.PowerUpTypes.TapMultiplier:
                PowerUpName.text = I2.Loc.LocalizationManager.GetTermTranslation("Cards/Card3Title");

                // The value is in the values color, the units in TextColor, and [-] ends the
                // colored run.
                description = string.Format("[{0}]{1}[{2}]{3}[-]", _valuesColor, value.ToString(), _unitsColor, " taps");
                ModifierEffectLabel.text = description;

                description = string.Format("[{0}]{1}[{2}]{3}[-]", _valuesColor, time.ToString(), _unitsColor, " secs");
                TimeEffectLabel.text = description;

                DirectEffectWidget.SetActive(false);
                TimeEffectWidget.SetActive(true);
                break;
            case Constants.GameplayInfo.PowerUpTypes.IncreaseInvestment:
                PowerUpName.text = I2.Loc.LocalizationManager.GetTermTranslation("Cards/Card4Title");

                description = string.Format("[{0}]{1}{2}[-]", _valuesColor, 'x', value.ToString());
                ModifierEffectLabel.text = description;

                description = string.Format("[{0}]{1}[{2}]{3}[-]", _valuesColor, time.ToString(), _unitsColor, " secs");
                TimeEffectLabel.text = description;

                DirectEffectWidget.SetActive(false);
                TimeEffectWidget.SetActive(true);
                break;

            case Constants.GameplayInfo.PowerUpTypes.AutoTap:
                PowerUpName.text = I2.Loc.LocalizationManager.GetTermTranslation("Store/StoreProductTurboMinerTitle");

                description = string.Format("[{0}]{1}[{2}]{3}[-]", _valuesColor, value.ToString(), _unitsColor, " taps/s");
                ModifierEffectLabel.text = description;

                description = string.Format("[{0}]{1}[{2}]{3}[-]", _valuesColor, time.ToString(), _unitsColor, " secs");
                TimeEffectLabel.text = description;

                DirectEffectWidget.SetActive(false);
                TimeEffectWidget.SetActive(true);
                break;

            case Constants.GameplayInfo.PowerUpTypes.SpecialDelivery:
                PowerUpName.text = I2.Loc.LocalizationManager.GetTermTranslation("Store/StoreProductSpecialDeliveryTitle");

                description = string.Format("[{0}]{1}{2}[-]", _valuesColor, 'x', value.ToString());
                DirectEffectLabel.text = description;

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

    public void ThrowReward()
    {
        // Uses the same multiplier as OpenPanel; premium-coin winnings are reported with the
        // balance they will reach, before the reward is thrown.
        int multiplier = 1;
        if (_multiply)
            multiplier = GameValues.RewardsInfo.Mails[_message.ChosenRewardIndex].Multiplier;
        float value = GameValues.RewardsInfo.Mails[_message.ChosenRewardIndex].ModifierValue * multiplier;
        if (GameValues.RewardsInfo.Mails[_message.ChosenRewardIndex].PowerUpType == Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin)
        {
            GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("Mail", (int)value, (int)(LevelManager.SINGLETON.CurrentPremiumCoins + value));
        }
        InterfaceV2.HUDManagerV2.SINGLETON.ClosePanel(InterfaceV2.HUDManagerV2.PanelType.MessagePanel);
        _message.ThrowReward(_multiply);
    }

    public void SetTextColor(Color color)
    {
        _valuesColor = ToRGBHex(color);
    }

    /// <summary>
    /// Builds a six-digit hex string, e.g. Color(1, 0.5, 0) gives FF7F00, because 0.5 * 255 = 127.5
    /// truncates to 127.
    /// </summary>
    private static string ToRGBHex(Color c)
    {
        return string.Format("{0:X2}{1:X2}{2:X2}", ToByte(c.r), ToByte(c.g), ToByte(c.b));
    }

    private static byte ToByte(float f)
    {
        // Clamping keeps every channel within 0..255 after scaling.
        f = Mathf.Clamp01(f);
        return (byte)(f * 255);
    }
}
