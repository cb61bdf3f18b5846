/*
 * A drone sprite that patrols sideways between screen borders taken from the UI camera, then flies
 * off screen with growing speed. ShowDron moves it from Hidden to Normal. LeaveScene moves it to
 * Leaving, either on timeout or after DropBox, and crossing the outer border sets it back to
 * Hidden. In special-delivery levels it uses separate speed values and drops its box 0.9 seconds
 * after appearing. A looping sound plays while it is active, and if it leaves without dropping the
 * box it calls ResetTimer on the level's DronLauncher.
 */
using System.Collections;
using Constants;
using UnityEngine;

public class Dron : MonoBehaviour
{
    public float Speed;
    public float SpeedSpecialDelivery;
    public float LeaveAcceleration;
    public float LeaveAccelerationSpecialDelivery;
    public DronBox _Box;

    /// <summary>
    /// Hidden is 0, so a new drone starts hidden until ShowDron is called.
    /// </summary>
    private enum DronState
    {
        Hidden = 0,
        Normal = 1,
        Leaving = 2,
    }

    /// <summary>
    /// x and y are the minimum and maximum patrol seconds before leaving, passed to Random.Range.
    /// </summary>
    public Vector2 MinMaxTimeToLeave = Vector2.zero;

    UISprite _sprite;
    DronState _currentState;
    float _currentTimeToLeave;
    float _currentSpeed;
    bool _boxDropped;
    bool _initialized;
    /// <summary>
    /// x is the left world limit and y the right; the normal limits keep half the sprite inside the
    /// screen, and the leaving limits sit two sprite widths beyond each edge.
    /// </summary>
    Vector2 _normalBorderLimits = Vector2.zero;
    Vector2 _leavingBorderLimits = Vector2.zero;
    /// <summary>
    /// 1 moves right and -1 left; the sign of localScale.x is kept matching it.
    /// </summary>
    int _direction = 1;

    Vector3 _mover = Vector3.zero;
    Vector3 _auxScale = Vector3.zero;

    public bool Initialized { get { return _initialized; } }
    public bool Showing { get { return _currentState == DronState.Normal; } }
    public bool BoxDropped { get { return _boxDropped; } }

    private void Awake()
    {
        _Box = this.transform.Find("Box").GetComponent<DronBox>();
        _sprite = this.GetComponent<UISprite>();
    }

    void Start()
    {
        StartCoroutine(InitializeBorders());
        _currentTimeToLeave = Random.Range(MinMaxTimeToLeave.x, MinMaxTimeToLeave.y);
        if (!LevelManager.SINGLETON.SpecialDelivery)
        {
            _currentSpeed = Speed;
        }
        else
        {
            _currentSpeed = SpeedSpecialDelivery;
        }
    }

    void Update()
    {
        if (_currentState == DronState.Normal)
        {
            UpdateNormalMovement();
        }
        else if (_currentState == DronState.Leaving)
        {
            UpdateLeaveMovement();
        }
    }

    void UpdateNormalMovement()
    {
        // The step is frame time times direction times speed, so speed is in world units per
        // second.
        _mover.x = Time.deltaTime * _direction * _currentSpeed;
        transform.position += _mover;
        // A flip happens only when past the limit in the direction of travel, so the drone does
        // not flip again on the next frame while still outside.
        if ((_direction > 0 && transform.position.x > _normalBorderLimits.y) ||
            (_direction < 0 && transform.position.x < _normalBorderLimits.x))
        {
            _direction *= -1;
            _auxScale = transform.localScale;
            _auxScale.x *= -1;
            transform.localScale = _auxScale;
            _Box.Flip();
        }

        _currentTimeToLeave -= Time.deltaTime;
        if (_currentTimeToLeave <= 0)
        {
            LeaveScene();
        }
    }
    void UpdateLeaveMovement()
    {
        // Acceleration is added once per frame, not scaled by deltaTime.
        if (!LevelManager.SINGLETON.SpecialDelivery)
        {
            _currentSpeed += LeaveAcceleration;
        }
        else
        {
            _currentSpeed += LeaveAccelerationSpecialDelivery;
        }

        _mover.x = Time.deltaTime * _direction * _currentSpeed;
        transform.position += _mover;
        // Passing the outer limit ends the exit: the sound stops, the state becomes Hidden and
        // speed returns to 0.
        if ((_direction > 0 && transform.position.x > _leavingBorderLimits.y) ||
            (_direction < 0 && transform.position.x < _leavingBorderLimits.x))
        {
            FXPlayer.SINGLETON.StopSound((int)UsableSoundIds.eSND_ID_DRON);
            _currentState = DronState.Hidden;
            _currentSpeed = 0;

            if (!_boxDropped)
            {
                LevelManager.SINGLETON.DronLauncher.ResetTimer();
            }
        }
    }

    public void ShowDron()
    {
        // Returns early only when the borders are not ready and the drone is already active; in
        // every other case it restarts the patrol.
        if (!_initialized && _currentState != DronState.Hidden) return;

        if (LevelManager.SINGLETON.SpecialDelivery)
        {
            _Box.ChangeLabel();
        }

        _currentState = DronState.Normal;
        if (!LevelManager.SINGLETON.SpecialDelivery)
        {
            _currentSpeed = Speed;
        }
        else
        {
            _currentSpeed = SpeedSpecialDelivery;
        }
        _currentTimeToLeave = Random.Range(MinMaxTimeToLeave.x, MinMaxTimeToLeave.y);
        _auxScale = transform.localScale;
        // Keeps the scale sign matching the direction, so direction -1 with scale.x 1 becomes -1;
        // the box flips with it.
        if ((_auxScale.x < 0 && _direction < 0) || (_auxScale.x > 0 && _direction > 0))
        {
            //Do nothing
        }
        else
        {
            _auxScale.x *= -1;
            _Box.Flip();
        }
        transform.localScale = _auxScale;
        FXPlayer.SINGLETON.PlaySound((int)UsableSoundIds.eSND_ID_DRON, true);

        if (LevelManager.SINGLETON.SpecialDelivery&&!LevelManager .SINGLETON .DronDisabled)
        {
            // DropBox runs 0.9 seconds later by name and does nothing if the drone has left Normal
            // by then.
            Invoke("DropBox", 0.9f);
        }
    }
    public void MuteDron()
    {
        FXPlayer.SINGLETON.StopSound((int)UsableSoundIds.eSND_ID_DRON);
    }

    public void UnmuteDron()
    {
        if (_currentState != DronState.Hidden)
        {
            FXPlayer.SINGLETON.PlaySound((int)UsableSoundIds.eSND_ID_DRON, true);
        }
    }

    public bool IsDronOnScreen()
    {
        return _currentState != DronState.Hidden;
    }
    public void DropBox()
    {
        // A drop is ignored unless the drone is patrolling, which also stops a late Invoke from
        // acting after it leaves.
        if (_currentState != DronState.Normal) return;
        _boxDropped = true;
        FXPlayer.SINGLETON.PlaySound((int)UsableSoundIds.eSND_ID_POOF, false);
        _Box.Drop();
        LeaveScene();
    }

    public void BoxReturned()
    {
        _boxDropped = false;
    }

    public void LeaveScene()
    {
        if (_currentState == DronState.Hidden) return;
        // A drone left of world x 0 exits to the right, and one at or right of 0 exits to the
        // left.
        _direction = transform.position.x < 0 ? 1 : -1;
        _auxScale = transform.localScale;
        if ((_auxScale.x < 0 && _direction < 0) || (_auxScale.x > 0 && _direction > 0))
        {
            //Do nothing
        }
        else
        {
            _auxScale.x *= -1;
            // Once dropped, the box no longer turns with the drone.
            if (!_boxDropped)
            {
                _Box.Flip();
            }
        }
        transform.localScale = _auxScale;
        _currentTimeToLeave = 0;
        _currentState = DronState.Leaving;
        // Speed starts again from 0 and builds up through the per-frame acceleration in
        // UpdateLeaveMovement.
        _currentSpeed = 0;
    }

    IEnumerator InitializeBorders()
    {
        _initialized = false;

        // The borders need ScreenToWorldPoint, so this waits frame by frame until UICamera has a
        // current camera.
        while (UICamera.currentCamera == null)
        {
            yield return null;
        }

        // Scales the sprite width from the manual width of the first UIRoot to screen pixels:
        // width 200 on a 1080-pixel screen with manualWidth 720 gives 300 pixels.
        float spriteWidth = (float)(_sprite.width * Screen.width) / UIRoot.list[0].manualWidth;
        _normalBorderLimits.x = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(spriteWidth / 2f, 0, 0)).x;
        _normalBorderLimits.y = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(Screen.width - spriteWidth / 2f, 0, 0)).x;
        _leavingBorderLimits.x = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(spriteWidth * -2, 0, 0)).x;
        _leavingBorderLimits.y = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(Screen.width + spriteWidth * 2, 0, 0)).x;

        _initialized = true;
    }

    void OnDestroy()
    {
        _sprite = null;
        _Box = null;
    }
}
