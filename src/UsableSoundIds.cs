/// <summary>
/// Drone sounds, as clip indices (Constants.SoundInfo.AudioIndices).
/// </summary>
public enum UsableSoundIds
{
    eSND_ID_DRON = (int)Constants.SoundInfo.AudioIndices.DronEngine,
    eSND_ID_POOF = (int)Constants.SoundInfo.AudioIndices.DronPoof
}
