using System.Collections.Generic;
using Constants;
using UnityEngine;

/// <summary>
/// The avatar's pair of glasses; -1 is none, the choice of a new avatar.
/// </summary>
public class GlassElement : AvatarElementBase
{
    public List<Sprite> Sprites = new List<Sprite>();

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
        SetElementIndex(LoadSetting(AvatarInfo.AvatarSettingsIndexes.Glasses, -1));
    }

    public override void SaveSettings()
    {
        StoreSetting(AvatarInfo.AvatarSettingsIndexes.Glasses, _elementIndex);
    }
}
