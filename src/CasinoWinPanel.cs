/*
 * Shows a casino prize window and applies the prize on request. OpenPanel stores the prize, sets
 * its sprite and description and opens the window. For the next half second Update marks the three
 * labels changed every frame. ActivateReward reads the stored prize, so OpenPanel must run before
 * it.
 */
using UnityEngine;

public class CasinoWinPanel : MonoBehaviour {

    InterfaceV2.SlotsTab.CasinoPrize _prize;
    WindowHandler _windowHandler;
    UILabel _title;
    UILabel _description;
    UILabel _button;
    UISprite _sprite;
    bool markLabels;

    void Awake()
    {
        _windowHandler = GetComponent<WindowHandler>();
        _title = transform.Find("WindowBackground").Find("TitleLabel").GetComponent<UILabel>();
        _description = transform.Find("WindowBackground").Find("DescriptionLabel").GetComponent<UILabel>();
        _button = transform.Find("WindowBackground").Find("ConfirmButton").Find("Label").GetComponent<UILabel>();
        _sprite = transform.Find("WindowBackground").Find("Sprite").GetComponent<UISprite>();
    }

    void Update()
    {
        if (markLabels)
        {
            MarkLabelsAsChanged();
        }
    }

    public void ActivateReward()
    {
        // Every branch makes the same call, passing the prize's own value, cancel flag, task flag
        // and duration.
        switch (_prize.RewardType)
        {
            case Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin:
                PowerUpManager.SINGLETON.ActivateEffect(_prize.RewardType, Vector3.zero, _prize.ModifierValue, _prize.CancelIncrease, _prize.CountForTask, _prize.PowerDuration, true, false, true);
                break;
            case Constants.GameplayInfo.PowerUpTypes.MoneyBlast:
            case Constants.GameplayInfo.PowerUpTypes.MoneyBlastMini:
                PowerUpManager.SINGLETON.ActivateEffect(_prize.RewardType, Vector3.zero, _prize.ModifierValue, _prize.CancelIncrease, _prize.CountForTask, _prize.PowerDuration, true, false, true);
                break;
            default:
                PowerUpManager.SINGLETON.ActivateEffect(_prize.RewardType, Vector3.zero, _prize.ModifierValue, _prize.CancelIncrease, _prize.CountForTask, _prize.PowerDuration, true, false, true);
                break;
        }
    }

    public void OpenPanel(InterfaceV2.SlotsTab.CasinoPrize prize, UIAtlas spriteAtlas, string description)
    {
        _sprite.atlas = spriteAtlas;
        _sprite.spriteName = prize.SpriteName;
        _prize = prize;
        _description.text = description;
        _windowHandler.PlayForward(false);
        // Labels are marked dirty each frame until StopMarkingLabels runs 0.5 seconds later; title
        // and button text are not set here, only rebuilt.
        markLabels = true;
        Invoke("StopMarkingLabels", 0.5f);
    }

    public void MarkLabelsAsChanged()
    {
        _description.MarkAsChanged();
        _title.MarkAsChanged();
        _button.MarkAsChanged();
    }

    void StopMarkingLabels()
    {
        markLabels = false;
    }

    /// <summary>
    /// Releases the cached references.
    /// </summary>
    void OnDestroy()
    {
        _prize = null;
        _windowHandler = null;
        _description = null;
        _sprite = null;
    }
}
