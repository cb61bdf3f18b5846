using UnityEngine;

/// <summary>
/// The language list: highlights the button of the current language.
/// </summary>
public class LanguagePanel : MonoBehaviour
{
    public Color SelectedColor = Color.green;
    public Color UnselectedColor = Color.white;

    void OnEnable()
    {
        UpdateButtons();
    }

    public void UpdateButtons()
    {
        foreach (InterfaceV2.ChangeLanguageButton button in GetComponentsInChildren<InterfaceV2.ChangeLanguageButton>(true))
        {
            button.ChangeBackgroundColor(button.Language == I2.Loc.LocalizationManager.CurrentLanguage ? SelectedColor : UnselectedColor);
        }
    }
}
