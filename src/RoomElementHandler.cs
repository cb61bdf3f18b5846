/*
 * Drives one button that picks a room element type and level, and enables it only once the pick
 * miner reaches a minimum level. Start sets the first state without the unlock panel and registers
 * with the HUD manager. SwitchElement applies the choice through the room controller, reports the
 * resulting level as an achievement and may start a speech bubble.
 */
using UnityEngine;
using Constants;

public class RoomElementHandler : MonoBehaviour
{
    public RoomInfo.RoomElementIndices TypeID;
    public int ElementLevel;
    public float MinimumPickLevel;

    public string ElementNameTerm, SpriteName;
    public bool ShowUnlockedWindow;
    public int BubbleSpeechIndex;

    private RoomController _roomController;
    private UIButton _button;
    private SwitchRoomElementLabel _buttonLabel;

    // Called when this script instance is being loaded.
    private void Awake()
    {
        _roomController = GameObject.Find("Room").GetComponent<RoomController>();

        _button = GetComponent<UIButton>();
    }

    // Use this for initialization.
    private void Start()
    {
        CheckEnabledButton(false);
        HUDManager.SINGLETON.AddRoomElementHandler(this);
    }

    public void SwitchElement()
    {
        // A level equal to MinimumPickLevel passes: a minimum of 5 blocks level 4 and allows level
        // 5.
        if (LevelManager.SINGLETON.PickMiner.CurrentLevel < MinimumPickLevel)
        {
            return;
        }

        _roomController.SetElementLevelOrSwitch((int)TypeID, ElementLevel);

        FXPlayer.SINGLETON.PlaySound((int)FXSounds.UIButtonClick, false);

        InGameAchievementManager.SINGLETON.RoomItemBought(TypeID, _roomController.GetElementLevel((int)TypeID));

        // The speech needs the element to be shown after the switch, an initialized game and no
        // tutorial.
        if (_roomController.GetElement((int)TypeID).Show && LevelManager.SINGLETON.GameInitialized && !LevelManager.SINGLETON.IsTutorial)
        {
            LevelManager.SINGLETON.BubbleController.ThrowRoomSpeech(BubbleSpeechIndex);
        }

    }

    public void CheckEnabledButton(bool checkUnlockedWindow)
    {
        bool wasEnabled = _button.isEnabled;

        if (LevelManager.SINGLETON.PickMiner.CurrentLevel < MinimumPickLevel)
        {
            _button.isEnabled = false;
        }
        else
        {
            _button.isEnabled = true;
        }

        // Fires only when the button goes from disabled to enabled within this call, so repeated
        // checks show the panel once per unlock.
        if (checkUnlockedWindow && ShowUnlockedWindow && !wasEnabled && _button.isEnabled && !LevelManager.SINGLETON.IsTutorial)
        {
            HUDManager.SINGLETON.ShowRoomUnlockedElementPanel(this);
        }
    }

    public bool IsItemShown()
    {
        return _roomController.IsItemShown(((int)TypeID), ElementLevel);
    }

    // When the game object is destroyed.
    private void OnDestroy()
    {
        _roomController = null;
        _button = null;
        _buttonLabel = null;
    }
}
