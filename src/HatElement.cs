using System.Collections.Generic;
using Constants;
using UnityEngine;

/// <summary>
/// The avatar's hat (AvatarInfo.AvatarHats order); -1 is none, the choice of a new avatar.
/// </summary>
public class HatElement : AvatarElementBase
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
        SetElementIndex(LoadSetting(AvatarInfo.AvatarSettingsIndexes.Hat, -1));
    }

    public override void SaveSettings()
    {
        StoreSetting(AvatarInfo.AvatarSettingsIndexes.Hat, _elementIndex);
    }
}
