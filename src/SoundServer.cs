using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Parse;

/// <summary>
/// Persistent background-music player with fades and a global mute; also owns the clip list that
/// FXPlayer indexes into.
/// </summary>
public class SoundServer : MonoBehaviour
{
    private static SoundServer _instance = null;
    private AudioSource _source = null;
    private List<AudioClip> _clips = null;
    private float _gameVolume = 1.0f;
    private float _bgMusicVolume = 1.0f;
    private bool _soundON = true;

    // Music clips: BGM1 the normal background music, BGM2 the tap-multiplier music.
    public enum BGMusic { BGM1 = (int)Constants.SoundInfo.AudioIndices.BGM1, BGM2 = (int)Constants.SoundInfo.AudioIndices.BGM2 }

    public static SoundServer SINGLETON
    {
        get
        {
            return _instance;
        }
    }

    public bool SoundOn
    {
        get { return _soundON; }
    }

    public List<AudioClip> Clips
    {
        get { return _clips; }
    }

	#region Monobehaviour

	// Use this for initialization
	void Awake ()
    {
        LoadClips();

        _source = GetComponent<AudioSource>();

        // Any newer instance replaces the singleton without destroying the old one, and both
        // survive scene loads.
        _instance = this;
        DontDestroyOnLoad(this);

        // The music source starts at volume 0; PlayBGMusic fades it in, unless the game volume is
        // 0 or the sound is muted.
        _source.volume = 0;
	}

    #endregion

    #region Game Sound Builtin Methods

    /// <summary>
    /// Mute all game sound and music for this app
    /// </summary>
    public void MuteGameSound()
    {
        // Muting fades only the music source; _gameVolume is kept so unmuting can restore it.
        StartCoroutine(FadeBGMusic(0, 0.5f));
        _soundON = false;
    }

    /// <summary>
    /// Used to unmute all game sound and music, revert the volume to what it was before muting
    /// </summary>
    public void UnmuteGameSound()
    {
        SetGameVolume(_gameVolume);
        _soundON = true;
    }

    /// <summary>
    /// Get the current overall volume of the game
    /// </summary>
    /// <returns>Returns the current volume for the game</returns>
    public float GetGameVolume()
    {
        return _gameVolume;
    }

    /// <summary>
    /// Sets the current overall volume for the game
    /// </summary>
    /// <param name="volume">The designated volume value for the game</param>
    public void SetGameVolume(float volume)
    {
        // A zero fade time applies the new volume on the first coroutine step; it sets the music
        // source volume, not AudioListener.volume.
        StartCoroutine(FadeBGMusic(volume, 0));
        _gameVolume = volume;

    }

    /// <summary>
    /// Toggle on and off all sound and music in the game
    /// </summary>
    public void ToggleGameSound()
    {
        if (_soundON)
        {
            MuteGameSound();
        }
        else
        {
            UnmuteGameSound();
        }
    }

    #endregion

    #region Sound Specific Methods

    /// <summary>
    /// Known if the bg music is playing
    /// </summary>
    /// <returns>Return true if the bg music is playing</returns>
    public bool IsBGMusicPlaying()
    {
        return _source.isPlaying;
    }

    /// <summary>
    /// Used to play the assigned music, first changing its source. If the source is the same, it won't change it.
    /// </summary>
    /// <param name="id">The clip index of the music to be played</param>
    public void PlayBGMusic(int id, bool WithDefaultFade)
    {
        // With the game volume at 0 or the sound muted, play requests are ignored entirely,
        // including clip changes; a stopped or paused track still plays again.
        if (_gameVolume <= 0 || !_soundON)
            return;

        if (!_source.clip)
        {
            LoadBGMusic(id);
            PlayBGMusic(WithDefaultFade);
        }
        else
        {
            if (!((_source.clip.name.Equals(_clips[id].name))))
            {
                if (!(IsBGMusicPlaying()))
                {
                    LoadBGMusic(id);
                    PlayBGMusic(WithDefaultFade);
                }
                else
                {
                    // A different clip while music plays is crossed over: fade out, swap the clip,
                    // fade back in.
                    StartCoroutine(ChangeBGMusic(id, (WithDefaultFade ? 0.5f : 0)));
                }
            }
            else
            {
                if (!IsBGMusicPlaying())
                {
                    PlayBGMusic(WithDefaultFade);
                }
            }
        }
    }

    /// <summary>
    /// Used to play the source set on the audio player
    /// </summary>
    public void PlayBGMusic(bool WithDefaultFade)
    {
        if (_source.clip)
        {
            StartCoroutine(FadeBGMusic(_bgMusicVolume, (WithDefaultFade ? 0.5f : 0)));
        }
    }

    /// <summary>
    /// Used to paused the music source source
    /// </summary>
    public void PauseBGMusic()
    {
        if (_source.isPlaying)
        {
            StartCoroutine(FadeBGMusic(0, 0.5f));
        }
    }

    /// <summary>
    /// Used mainly to stop playing the bg music
    /// </summary>
    public void StopBGMusic(float fadeOutTime)
    {
        if (_source.isPlaying)
        {
            StartCoroutine(FadeOutAndStopBGMusic(fadeOutTime));
        }
    }

    /// <summary>
    /// Get the current volume value of the bg music
    /// </summary>
    /// <returns>Returns the current bg musix volume value</returns>
    public float GetBGMusicVolume()
    {
        return _source.volume;
    }

    /// <summary>
    /// Used to set the bg music volume
    /// </summary>
    /// <param name="volume">The new volume to set</param>
    public void SetBGMusicVolume(float volume)
    {
        if (_bgMusicVolume != volume)
        {
            // While muted the new volume is only kept for later.
            if (_soundON)
                StartCoroutine(FadeBGMusic(volume, 0.5f));
            _bgMusicVolume = volume;
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Load the list of clips defined in the constant info
    /// </summary>
    private void LoadClips()
    {
        _clips = new List<AudioClip>();

        // The clip count follows the AudioIndices enum, so AUDIO_ROUTE_LIST must have at least
        // that many entries in the same order; a missing resource adds a null clip.
        int count = System.Enum.GetValues(typeof(Constants.SoundInfo.AudioIndices)).Length;
        for (int i = 0; i < count; ++i)
        {
            _clips.Add(Resources.Load(Constants.SoundInfo.AUDIO_ROUTE_LIST[i]) as AudioClip);
        }
    }

    /// <summary>
    /// Load the bg music source and properties
    /// </summary>
    /// <param name="id">The clip index to play</param>
    private void LoadBGMusic(int id)
    {
        // Reloading the current clip is skipped so it keeps playing from its position.
        if ((_source.clip != null) && (_source.clip.name.Equals(_clips[id].name)))
            return;

        if (_source.isPlaying)
        {
            _source.Stop();
        }
        _source.clip = _clips[id];
        _source.loop = true;
    }

    /// <summary>
    /// Fades the bg music to a new volume (in coroutine)
    /// </summary>
    /// <param name="volume">New final volume</param>
    /// <param name="time">Fade duration in seconds</param>
    /// <returns>Operation status</returns>
    IEnumerator FadeBGMusic(float volume, float time)
    {
        // Uses real time, so fades still progress while Time.timeScale is 0.
        float startTime = Time.realtimeSinceStartup;
        time += startTime;
        float startVolume = _source.volume;
        float progress = 0;

        if (!_source.isPlaying)
        {
            _source.Play();
        }

        do
        {
            // A zero duration gives progress 1, avoiding division by zero; for example from 0.2 to
            // 1 over 0.5s, after 0.25s the volume is 0.2 + 0.8 × 0.5 = 0.6.
            progress = ((time - startTime) == 0) ? 1 : (Time.realtimeSinceStartup - startTime) / (time - startTime);
            _source.volume = startVolume + ((volume - startVolume) * progress);
            yield return null;
        } while (Time.realtimeSinceStartup < time);
        // The loop can overshoot slightly, so the target is set exactly; reaching 0 pauses rather
        // than stops, which keeps the playback position.
        _source.volume = volume;
        if (_source.volume == 0)
        {
            _source.Pause();
        }
    }

    IEnumerator FadeOutAndStopBGMusic(float fadeOutTime)
    {
        yield return StartCoroutine(FadeBGMusic(0, fadeOutTime));
        _source.Stop();
        // After a full stop the remembered music volume resets to 1.
        _bgMusicVolume = 1;
    }

    /// <summary>
    /// Fades out the current song, then loads and plays a new one.
    /// </summary>
    /// <param name="id">The clip index of the new song</param>
    /// <param name="time">The fade to time transitoin to return to the original volume</param>
    /// <returns>The operation status</returns>
    IEnumerator ChangeBGMusic(int id, float time)
    {
        yield return StartCoroutine(FadeBGMusic(0, time));

        LoadBGMusic(id);
        PlayBGMusic((time == 0) ? false : true);
    }

    #endregion

    void OnDestroy()
    {
        _clips.Clear();
        _clips = null;
        _instance = null;
        _source = null;
    }
}
