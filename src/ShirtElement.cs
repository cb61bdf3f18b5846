using Constants;

/// <summary>
/// The shirt, tinted with the shirt colour. There is always one (the panel hides "none").
/// </summary>
public class ShirtElement : AvatarColoredElement
{
    protected override AvatarInfo.AvatarSettingsIndexes ColorSlot
    {
        get { return AvatarInfo.AvatarSettingsIndexes.ShirtColor; }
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
