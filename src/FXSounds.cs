/// <summary>
/// Interface sounds, as clip indices (Constants.SoundInfo.AudioIndices).
/// </summary>
public enum FXSounds
{
    UIButtonClick = (int)Constants.SoundInfo.AudioIndices.UIButtonClick
}
