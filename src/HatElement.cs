using Constants;

/// <summary>
/// The avatar's hat (AvatarInfo.AvatarHats order); -1 is none, the choice of a new avatar.
/// </summary>
public class HatElement : AvatarItemElement
{
    protected override AvatarInfo.AvatarSettingsIndexes Slot
    {
        get { return AvatarInfo.AvatarSettingsIndexes.Hat; }
    }
}
