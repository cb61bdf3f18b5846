using Constants;

/// <summary>
/// The avatar's pair of glasses; -1 is none, the choice of a new avatar.
/// </summary>
public class GlassElement : AvatarItemElement
{
    protected override AvatarInfo.AvatarSettingsIndexes Slot
    {
        get { return AvatarInfo.AvatarSettingsIndexes.Glasses; }
    }
}
