using System.Collections.Generic;
using Constants;
using UnityEngine;

/// <summary>
/// The hair style: one sprite list per gender (AvatarInfo.AvatarMaleHairs / AvatarFemaleHairs),
/// tinted with the hair colour.
/// </summary>
public class HairElement : AvatarColoredElement
{
    public List<Sprite> MaleSprites = new List<Sprite>();
    public List<Sprite> FemaleSprites = new List<Sprite>();

    protected override AvatarInfo.AvatarSettingsIndexes ColorSlot
    {
        get { return AvatarInfo.AvatarSettingsIndexes.HairColor; }
    }

    public override List<Sprite> GetSpriteList()
    {
        return IsFemale ? FemaleSprites : MaleSprites;
    }

    public override void Initialize()
    {
        base.Initialize();
        SetElementIndex(LoadSetting(AvatarInfo.AvatarSettingsIndexes.Hair, 0));
    }

    /// <summary>
    /// The same index is kept in the other gender's list when it has that many styles.
    /// </summary>
    public override void SwitchGender()
    {
        SetElementIndex(Mathf.Min(_elementIndex, GetSpriteList().Count - 1));
    }

    public override void SaveSettings()
    {
        base.SaveSettings();
        StoreSetting(AvatarInfo.AvatarSettingsIndexes.Hair, _elementIndex);
    }
}
