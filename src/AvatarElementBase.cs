using System.Collections.Generic;
using Constants;
using UnityEngine;

/// <summary>
/// Base of every avatar part. It plays the avatar's state animation (the trigger of the same
/// index in AvatarAnimationTriggers) and gives the parts with a saved choice their slot in the
/// profile's avatar settings, one int per AvatarInfo.AvatarSettingsIndexes.
/// </summary>
public class AvatarElementBase : MonoBehaviour
{
    // Set once, on the first element, and shared by all parts.
    protected static AvatarController _avatarController;

    // The choices of a part picked from a sprite list (hair has one per gender instead).
    public List<Sprite> Sprites = new List<Sprite>();

    protected SpriteRenderer _renderer;
    protected Animator _animator;
    protected int _elementIndex;

    protected virtual void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _animator = GetComponent<Animator>();
    }

    public void SetAvatarController(AvatarController controller)
    {
        _avatarController = controller;
    }

    /// <summary>
    /// Applies the choice saved in the profile; a plain part has none.
    /// </summary>
    public virtual void Initialize()
    {
    }

    public virtual void ChangeState(AvatarInfo.AvatarState state)
    {
        if (_animator != null)
        {
            _animator.SetTrigger(((AvatarInfo.AvatarAnimationTriggers)(int)state).ToString());
        }
    }

    public virtual void SwitchGender()
    {
    }

    public virtual List<Sprite> GetSpriteList()
    {
        return Sprites;
    }

    public void SetElementIndex(int index)
    {
        _elementIndex = index;
        ShowSprite(GetSpriteList(), Hidden);
    }

    // A part that the avatar's gender hides shows no sprite.
    protected virtual bool Hidden
    {
        get { return false; }
    }

    public virtual void SaveSettings()
    {
    }

    protected static bool IsFemale
    {
        get { return _avatarController != null && _avatarController.CurrentGender == AvatarInfo.AvatarGender.Female; }
    }

    /// <summary>
    /// Shows sprite _elementIndex of the list; -1 (the "none" choice) or a hidden part shows nothing.
    /// </summary>
    protected void ShowSprite(List<Sprite> sprites, bool hidden = false)
    {
        bool shown = !hidden && _elementIndex >= 0 && _elementIndex < sprites.Count;
        if (_renderer != null)
        {
            _renderer.sprite = shown ? sprites[_elementIndex] : null;
            _renderer.enabled = shown;
        }
    }

    protected static int LoadSetting(AvatarInfo.AvatarSettingsIndexes slot, int defaultValue)
    {
        List<int> settings = ProfileServer.SINGLETON.GameProgressInfo.AvatarUserSettings.ElementSettings;
        return (int)slot < settings.Count ? settings[(int)slot] : defaultValue;
    }

    protected static void StoreSetting(AvatarInfo.AvatarSettingsIndexes slot, int value)
    {
        List<int> settings = ProfileServer.SINGLETON.GameProgressInfo.AvatarUserSettings.ElementSettings;
        while (settings.Count <= (int)slot)
        {
            settings.Add(0);
        }
        settings[(int)slot] = value;
    }
}
