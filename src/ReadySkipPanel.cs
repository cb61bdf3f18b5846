/*
 * Confirmation popup for a tap multiplier: OpenPanel stores the power value and duration and
 * formats them into the localized description. ThrowPower activates the multiplier with those
 * stored values; both it and Cancel log an analytics answer.
 */
using UnityEngine;

public class ReadySkipPanel : MonoBehaviour
{
	public string ReadySkipDescriptionTerm;

	private UILabel _descriptionLabel;

	private WindowTweener _tweener;

	private float _duration;

	private float _powerValue;

	private void Awake()
	{
		_tweener = base.GetComponent<WindowTweener>();
		// Requires a child named DescriptionLabel carrying a UILabel.
		_descriptionLabel = base.transform.Find("DescriptionLabel").GetComponent<UILabel>();
	}

	public void OpenPanel(float duration, float powerValue)
	{
		_tweener.OpenPanel();
		_duration = duration;
		_powerValue = powerValue;
		// Format slot {0} receives the power value and {1} the duration.
		_descriptionLabel.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation(ReadySkipDescriptionTerm), _powerValue, _duration);
		// During a special delivery, opening this popup also disables the drone.
		if (LevelManager.SINGLETON.SpecialDelivery)
		{
			LevelManager.SINGLETON.DronDisabled = true;
		}
	}

	public bool IsOpen()
	{
		return _tweener.IsOpen;
	}

	public void Cancel()
	{
		GoogleAnalyticsServer.SINGLETON.SendEvent("Multitap", "No", "_", true);
	}

	public void ThrowPower()
	{
		PowerUpManager.SINGLETON.ActivateTapMultiplayerNoConfirmationPanel(_powerValue, _duration);
		GoogleAnalyticsServer.SINGLETON.SendEvent("Multitap", "Yes", "_", true);
	}

	private void OnDestroy()
	{
		_descriptionLabel = null;
		_tweener = null;
	}
}
