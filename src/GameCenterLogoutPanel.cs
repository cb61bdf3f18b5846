/*
 * Sets the title and description labels from localization terms at start and again on each
 * language change, listening to OnLocalizeEvent only while enabled.
 */
using UnityEngine;

public class GameCenterLogoutPanel : MonoBehaviour {

    public string IOSTitleTerm;
    public string IOSDescriptionTerm;
    public string AndroidTitleTerm;
    public string AndroidDescriptionTerm;

    UILabel _descriptionLabel;
    UILabel _titleLabel;

    void Awake()
    {
        _descriptionLabel = transform.Find("DescriptionLabel").GetComponent<UILabel>();
        _titleLabel = transform.Find("TitleLabel").GetComponent<UILabel>();
    }

    void Start()
    {
        Translate();
    }

    /// <summary>
    /// Reads the Android term pair for both labels.
    /// </summary>
    void Translate()
    {
        _titleLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(AndroidTitleTerm);
        _descriptionLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(AndroidDescriptionTerm);
    }

    public void OnChangeLanguage()
    {
        Translate();
    }

    void OnEnable()
    {
        I2.Loc.LocalizationManager.OnLocalizeEvent += new I2.Loc.LocalizationManager.OnLocalizeCallback(OnChangeLanguage);
    }

    void OnDisable()
    {
        I2.Loc.LocalizationManager.OnLocalizeEvent -= new I2.Loc.LocalizationManager.OnLocalizeCallback(OnChangeLanguage);
    }

    void OnDestroy()
    {
        // A newly created delegate for the same method and target equals the one added, so -=
        // removes it; if none is attached, nothing happens.
        I2.Loc.LocalizationManager.OnLocalizeEvent -= new I2.Loc.LocalizationManager.OnLocalizeCallback(OnChangeLanguage);
        _descriptionLabel = null;
        _titleLabel = null;
    }
}
