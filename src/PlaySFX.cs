using Constants;
using UnityEngine;

/// <summary>
/// Plays one configured sound effect.
/// </summary>
public class PlaySFX : MonoBehaviour
{
    public SoundInfo.AudioIndices type;

    public void Play()
    {
        FXPlayer.SINGLETON.PlaySound((int)type, false);
    }
}
