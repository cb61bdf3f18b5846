using Constants;

/// <summary>
/// An avatar item picked from a sprite list and kept in one settings slot; -1 is none, the choice
/// of a new avatar.
/// </summary>
public abstract class AvatarItemElement : AvatarElementBase
{
    protected abstract AvatarInfo.AvatarSettingsIndexes Slot { get; }

    public override void Initialize()
    {
        SetElementIndex(LoadSetting(Slot, -1));
    }

    public override void SaveSettings()
    {
        StoreSetting(Slot, _elementIndex);
    }
}
