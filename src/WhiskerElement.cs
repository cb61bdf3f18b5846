using Constants;

/// <summary>
/// Beard or moustache, tinted with the whisker colour. A female avatar shows none (the panel locks
/// its section); the choice is kept for a switch back.
/// </summary>
public class WhiskerElement : AvatarColoredElement
{
    protected override AvatarInfo.AvatarSettingsIndexes ColorSlot
    {
        get { return AvatarInfo.AvatarSettingsIndexes.WhiskerColor; }
    }

    protected override bool Hidden
    {
        get { return IsFemale; }
    }

    public override void Initialize()
    {
        base.Initialize();
        SetElementIndex(LoadSetting(AvatarInfo.AvatarSettingsIndexes.Whisker, -1));
    }

    public override void SwitchGender()
    {
        SetElementIndex(_elementIndex);
    }

    public override void SaveSettings()
    {
        base.SaveSettings();
        StoreSetting(AvatarInfo.AvatarSettingsIndexes.Whisker, _elementIndex);
    }
}
