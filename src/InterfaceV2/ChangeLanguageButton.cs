/*
 * Language button: ChangeLanguage reports the old and new language to analytics, switches the
 * localization language, refreshes HUD panels, resets local notifications and updates the
 * LanguagePanel's buttons.
 */
using UnityEngine;

namespace InterfaceV2
{
	public class ChangeLanguageButton : MonoBehaviour
	{
		public string Language;

		public UISprite Background;

		private LanguagePanel languagePanel;

		public static string PRUEBA = string.Empty;

		private void Awake()
		{
			// Expects the LanguagePanel on the grandparent transform.
			languagePanel = base.transform.parent.parent.GetComponent<LanguagePanel>();
		}

		public void ChangeLanguage()
		{
			// Sent before the switch, so the event still carries the previous language.
			GoogleAnalyticsServer.SINGLETON.SendEvent("Settings_Language", I2.Loc.LocalizationManager.CurrentLanguage, Language, true);
			I2.Loc.LocalizationManager.CurrentLanguage = Language;
			HUDManager.SINGLETON.UpdatePanelsOnChangeLanguage();
			LocalNotificationsServer.SINGLETON.ResetAllNotifications();
			languagePanel.UpdateButtons();
		}

		public void ChangeBackgroundColor(Color color)
		{
			Background.color = color;
		}
	}
}
