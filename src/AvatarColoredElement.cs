using System.Collections.Generic;
using Constants;
using UnityEngine;

/// <summary>
/// An avatar part tinted with one colour of its palette (ColorList). Plain coloured parts (head,
/// neck, arms) share the skin colour slot; hair, whisker and shirt use their own.
/// </summary>
public class AvatarColoredElement : AvatarElementBase
{
    public List<Color> ColorList = new List<Color>();

    private int _currentColor;

    public int ColorCount
    {
        get { return ColorList.Count; }
    }

    public int CurrentColor
    {
        get { return _currentColor; }
        set
        {
            _currentColor = value;
            if (_renderer != null)
            {
                _renderer.color = GetCurrentColor();
            }
        }
    }

    protected virtual AvatarInfo.AvatarSettingsIndexes ColorSlot
    {
        get { return AvatarInfo.AvatarSettingsIndexes.SkinColor; }
    }

    public Color GetCurrentColor()
    {
        return _currentColor >= 0 && _currentColor < ColorList.Count ? ColorList[_currentColor] : Color.white;
    }

    public void SetColor(int colorIndex)
    {
        CurrentColor = colorIndex;
    }

    public override void Initialize()
    {
        CurrentColor = LoadSetting(ColorSlot, 0);
    }

    public override void SaveSettings()
    {
        StoreSetting(ColorSlot, _currentColor);
    }
}
