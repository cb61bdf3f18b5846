using System.Collections.Generic;
using Constants;
using UnityEngine;

/// <summary>
/// The shirt, tinted with the shirt colour. There is always one (the panel hides "none").
/// </summary>
public class ShirtElement : AvatarColoredElement
{
    public List<Sprite> Sprites = new List<Sprite>();

    protected override AvatarInfo.AvatarSettingsIndexes ColorSlot
    {
        get { return AvatarInfo.AvatarSettingsIndexes.ShirtColor; }
    }

    public List<Sprite> GetSpriteList()
    {
        return Sprites;
    }

    public void SetElementIndex(int index)
    {
        _elementIndex = index;
        ShowSprite(Sprites);
    }

    public override void Initialize()
    {
        base.Initialize();
        SetElementIndex(LoadSetting(AvatarInfo.AvatarSettingsIndexes.Shirt, 0));
    }

    public override void SaveSettings()
    {
        base.SaveSettings();
        StoreSetting(AvatarInfo.AvatarSettingsIndexes.Shirt, _elementIndex);
    }
}
