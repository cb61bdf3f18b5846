using System.Collections.Generic;
using Constants;
using UnityEngine;

/// <summary>
/// An avatar item picked from a sprite list and kept in one settings slot; -1 is none, the choice
/// of a new avatar.
/// </summary>
public abstract class AvatarItemElement : AvatarElementBase
{
    public List<Sprite> Sprites = new List<Sprite>();

    protected abstract AvatarInfo.AvatarSettingsIndexes Slot { get; }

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
        SetElementIndex(LoadSetting(Slot, -1));
    }

    public override void SaveSettings()
    {
        StoreSetting(Slot, _elementIndex);
    }
}
