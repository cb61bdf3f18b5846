/*
 * Drives a customizable avatar built from element components found among its direct children and
 * the children of its Head child. Awake gathers those elements and the four colored skin parts.
 * Start loads name and gender from the profile and initializes each element. Each frame, Update
 * alternates between Idle and IdleTurned after random waits and passes every state change to all
 * elements. Gender switches and save requests are also passed to the elements, and saving writes
 * name and gender back to the profile before persisting it.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvatarController : MonoBehaviour {

    private string _avatarName = string.Empty;
    public string AvatarName
    {
        get
        {
            return _avatarName;
        }

        set
        {
            _avatarName = value;
        }
    }

    public float IdleMinTime = 10;
    public float IdleMaxTime = 20;
    public float TurnedMinTime = 5;
    public float TurnedMaxTime = 15;

    /// <summary>
    /// Filled once in Awake; initialization, state changes, gender switches and saves all loop over
    /// this list in order.
    /// </summary>
    private List<AvatarElementBase> ElementsControllers = new List<AvatarElementBase>();

    /// <summary>
    /// Random wait for the current idle state, in seconds; Update switches state once _elapsedTime
    /// exceeds it.
    /// </summary>
    private float _maxWaitingTime;
    private float _elapsedTime;

    Constants.AvatarInfo.AvatarState _currentAvatarState;
    public Constants.AvatarInfo.AvatarState CurrentAvatarState
    {
        get
        {
            return _currentAvatarState;
        }
    }

    private AvatarColoredElement _leftColors;
    private AvatarColoredElement _rightColors;
    private AvatarColoredElement _headColors;
    private AvatarColoredElement _neckColors;

    Constants.AvatarInfo.AvatarGender _currentGender;
    public Constants.AvatarInfo.AvatarGender CurrentGender
    {
        get
        {
            return _currentGender;
        }
    }

    AvatarElementsCompatibilities _avatarCompatibilities;
    public AvatarElementsCompatibilities AvatarCompatibilities
    {
        get
        {
            return _avatarCompatibilities;
        }
    }

    void Awake()
    {
        for(int i = 0; i < transform.childCount; i++)
        {
            AvatarElementBase element = transform.GetChild(i).GetComponent<AvatarElementBase>();
            if(element != null)
            {
                ElementsControllers.Add(element);
            }
        }

        // Unlike the loop above, Head's children are added without checking that they carry an
        // AvatarElementBase.
        Transform head = transform.Find("Head");

        for(int i = 0; i < head.childCount; i++)
        {
            ElementsControllers.Add(head.GetChild(i).GetComponent<AvatarElementBase>());
        }

        // Only the first collected element is given a reference back to this controller.
        ElementsControllers[0].SetAvatarController(this);

        // The four skin parts are kept separately so RandomizeSkinColor can give them one shared
        // color index.
        _leftColors = transform.Find("Arms").Find("Left").GetComponent<AvatarColoredElement>();
        _rightColors = transform.Find("Arms").Find("Right").GetComponent<AvatarColoredElement>();
        _headColors = transform.Find("Head").GetComponent<AvatarColoredElement>();
        _neckColors = transform.Find("Neck").GetComponent<AvatarColoredElement>();

        _avatarCompatibilities = GetComponent<AvatarElementsCompatibilities>();
    }

    void Start()
    {
        LoadSettings();
    }

    public void LoadSettings()
    {
        _avatarName = ProfileServer.SINGLETON.GameProgressInfo.AvatarUserSettings.Name;

        _currentGender = ProfileServer.SINGLETON.GameProgressInfo.AvatarUserSettings.Gender;

        // Loading always restarts in Idle with a fresh Idle wait before the elements initialize.
        _currentAvatarState = Constants.AvatarInfo.AvatarState.Idle;
        ResetIdleAndTurnedTimers(_currentAvatarState);

        for (int i = 0; i < ElementsControllers.Count; i++)
        {
            ElementsControllers[i].Initialize();
        }
    }

    void Update()
    {
        // Only the two idle states advance the timer; in any other state the alternation stops
        // until ChangeState returns to one of them.
        if (_currentAvatarState == Constants.AvatarInfo.AvatarState.Idle || _currentAvatarState == Constants.AvatarInfo.AvatarState.IdleTurned)
        {
            _elapsedTime += Time.deltaTime;

            if (_elapsedTime > _maxWaitingTime)
            {
                // With IdleMinTime 10 and IdleMaxTime 20, a wait such as 13.2 s is drawn; once
                // _elapsedTime passes it the avatar turns to IdleTurned and a new wait of 5 to 15
                // s begins, then back to Idle, and so on.
                ChangeState((_currentAvatarState == Constants.AvatarInfo.AvatarState.Idle) ? Constants.AvatarInfo.AvatarState.IdleTurned : Constants.AvatarInfo.AvatarState.Idle);
            }
        }
    }

    public void ChangeState(Constants.AvatarInfo.AvatarState newState)
    {
        _currentAvatarState = newState;
        // Resetting before notifying the elements makes the new state's wait count from zero.
        ResetIdleAndTurnedTimers(newState);

        for(int i = 0; i < ElementsControllers.Count; i++)
        {
            ElementsControllers[i].ChangeState(newState);
        }
    }

    /// <summary>
    /// Float Random.Range includes both bounds; for any state other than the two idle ones the
    /// elapsed time is zeroed but the previous wait is kept, and Update does not use it in those
    /// states.
    /// </summary>
    void ResetIdleAndTurnedTimers(Constants.AvatarInfo.AvatarState NewState)
    {
        _elapsedTime = 0;
        if(NewState == Constants.AvatarInfo.AvatarState.Idle)
        {
            _maxWaitingTime = Random.Range(IdleMinTime, IdleMaxTime);
        }
        else if(NewState == Constants.AvatarInfo.AvatarState.IdleTurned)
        {
            _maxWaitingTime = Random.Range(TurnedMinTime, TurnedMaxTime);
        }
    }

    public void RandomizeSkinColor()
    {
        // Integer Random.Range excludes the upper bound, so with a ColorCount of 4 the index is 0
        // to 3; the head's count sets the range for all four parts.
        int randIndex = Random.Range(0, _headColors.ColorCount);
        _leftColors.CurrentColor = randIndex;
        _rightColors.CurrentColor = randIndex;
        _headColors.CurrentColor = randIndex;
        _neckColors.CurrentColor = randIndex;
    }

    public void SwitchGender()
    {
        // Flips between the enum values 0 and 1: 0 becomes 1 and 1 becomes 0.
        _currentGender = (Constants.AvatarInfo.AvatarGender)(1 - (int)_currentGender);
        for (int i = 0; i < ElementsControllers.Count; i++)
        {
            ElementsControllers[i].SwitchGender();
        }
    }

    /// <summary>
    /// Name and gender are written to the profile first, then each element saves its own settings,
    /// and the profile is persisted last.
    /// </summary>
    public void SaveAvatarSettings()
    {
        ProfileServer.SINGLETON.GameProgressInfo.AvatarUserSettings.Gender = _currentGender;
        ProfileServer.SINGLETON.GameProgressInfo.AvatarUserSettings.Name = _avatarName;

        for (int i = 0; i < ElementsControllers.Count; i++)
        {
            ElementsControllers[i].SaveSettings();
        }

        ProfileServer.SINGLETON.SaveProfile(false);
    }

    /// <summary>
    /// Drops the references to the element list, the color parts and the compatibilities component
    /// when the object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        ElementsControllers.Clear();
        ElementsControllers = null;

        _leftColors = null;
        _rightColors = null;
        _headColors = null;
        _neckColors = null;

        _avatarCompatibilities = null;
    }
}
