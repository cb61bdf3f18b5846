/*
 * Fills a label with a translated term whose "{0}", "{1}" and further placeholders are replaced by
 * given values. It redoes this on each language change, using the stored values.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class UILabelLocalizedWithValues : MonoBehaviour
{
    public string LocalizedTerm;
    private UILabel _labelToTranslate;
    private List<string> _values;

    // Called when this script instance is being loaded.
    private void Awake()
    {
        _labelToTranslate = GetComponent<UILabel>();
    }

    public void CopyToLabel(List<string> values)
    {
        _values = values;

        string translated = LocalizationManager.GetTermTranslation(LocalizedTerm);

        // Placeholder i gets values[i]: "Reach {0} in {1}" with ["5", "2m"] gives "Reach 5 in 2m".
        // Placeholders without a value stay as written.
        for (int i = 0; i < _values.Count; i++)
        {
            translated = translated.Replace("{" + i + "}", _values[i]);
        }

        _labelToTranslate.text = translated;
    }

    public void CopyToLabel(string value)
    {
        // The value is wrapped in a new list so that a language change can apply it again.
        _values = new List<string>();
        _values.Add(value);

        string translated = LocalizationManager.GetTermTranslation(LocalizedTerm);

        for (int i = 0; i < _values.Count; i++)
        {
            translated = translated.Replace("{" + i + "}", _values[i]);
        }

        _labelToTranslate.text = translated;
    }

    private void OnChangeLanguage()
    {
        // Before any CopyToLabel call there is nothing to apply again, so the label is left as it
        // is.
        if (_values == null)
        {
            return;
        }

        CopyToLabel(_values);
    }

    void OnEnable()
    {
        LocalizationManager.OnLocalizeEvent += OnChangeLanguage;
    }

    void OnDisable()
    {
        LocalizationManager.OnLocalizeEvent -= OnChangeLanguage;
    }

    // When the game object is destroyed.
    private void OnDestroy()
    {
        LocalizationManager.OnLocalizeEvent -= OnChangeLanguage;
        _labelToTranslate = null;
        // Only lets go of the stored list, which may be the caller's own list.
        _values = null;
    }
}
