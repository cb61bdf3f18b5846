/// <summary>
/// Purchase sound, as a clip index (Constants.SoundInfo.AudioIndices).
/// </summary>
public enum FXSoundsIndex
{
    CHA_CHING = (int)Constants.SoundInfo.AudioIndices.ChaChing
}
