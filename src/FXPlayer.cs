/*
 * Plays short sound effects through the AudioSource components on its own object, taking each clip
 * from SoundServer's clip list by index. Awake collects the sources and silences them. VolumeOn
 * and VolumeOff switch every source between volume 1 and 0, and PlaySound and StopSound pick
 * sources by comparing clip names.
 */
using UnityEngine;
using System.Collections.Generic;

public class FXPlayer : MonoBehaviour {

    private static FXPlayer _instance = null;
    private List<AudioSource> _sources;
    private bool _soundOn = true;

    // Effect clips named by the panels that play them.
    public enum FxId { BUCK_COLLECT = (int)Constants.SoundInfo.AudioIndices.BuckCollect, MAIL_SPAWN = (int)Constants.SoundInfo.AudioIndices.MailSpawn }


    public static FXPlayer SINGLETON
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
            _instance = this;
        else
            Destroy(gameObject);

        _sources = new List<AudioSource>();
        GetComponents<AudioSource>(_sources);

        // Sources start at volume 0, so effects play silently until VolumeOn is called.
        for (int i = 0; i < _sources.Count; ++i)
        {
            _sources[i].volume = 0;
        }
    }

    /// <summary>
    /// Takes the first source that already holds this clip, restarting it even mid-play, or that is
    /// idle. If every source is busy with another clip, source 0 is cut off and reused. Example: A
    /// plays X, B plays Y, C is idle; asking for Y restarts B, and asking for Z uses C.
    /// </summary>
    public void PlaySound(int id, bool loop = false)
    {
        if (!_soundOn)
        {
            return;
        }

        int index = -1;
        for (int i = 0; i < _sources.Count && index == -1; ++i)
        {
            if ((_sources[i].clip != null && _sources[i].clip.name.Equals(SoundServer.SINGLETON.Clips[id].name)) ||
                (!_sources[i].isPlaying))
            {
                index = i;
            }
        }
        if (index == -1)
        {
            _sources[0].Stop();
            index = 0;
        }

        _sources[index].loop = loop;
        _sources[index].clip = SoundServer.SINGLETON.Clips[id];
        _sources[index].Play();
    }

    public void StopSound(int id)
    {
        for (int i = 0; i < _sources.Count; ++i)
        {
            if (_sources[i].clip != null && _sources[i].clip.name.Equals(SoundServer.SINGLETON.Clips[id].name))
            {
                _sources[i].Stop();
            }
        }
    }

    void OnDestroy()
    {
        _sources.Clear();
        _sources = null;
    }

    public void VolumeOn()
    {
        for (int i = 0; i < _sources.Count; ++i)
        {
            _sources[i].volume = 1;
        }
        _soundOn = true;
    }

    public void VolumeOff()
    {
        for (int i = 0; i < _sources.Count; ++i)
        {
            _sources[i].volume = 0;
            _sources[i].Stop();
        }
        _soundOn = false;
    }
}
