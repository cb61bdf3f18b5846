using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the player's screen taps and device shakes. Each tap goes to LevelManager.OnTouchScreen
/// and to the tap counters of stats, tasks and achievements. While disabled, no tap is read.
/// </summary>
public class InputController : MonoBehaviour
{
    private static InputController _instance = null;

    // Taps per second from which the avatar works fast; below it, any tap in the last second is
    // normal work and none is idle.
    public int FastTapsPerSecond = 5;
    // Acceleration magnitude (in g) that counts as a shake, and the pause before another shake.
    public float ShakeThreshold = 2f;
    public float ShakeCooldown = 0.5f;
    // Taps per second while a finger is held with the hold bonus (times HoldBonusMultiplier).
    public float HoldTapsPerSecond = 5f;

    private Queue<float> _tapTimes = new Queue<float>();
    private List<Action> _shakeListeners = new List<Action>();
    private float _lastShakeTime = float.MinValue;
    private float _holdTapTimer;
    private float _turboTapTimer;
    private Constants.GameplayInfo.InputState _state = Constants.GameplayInfo.InputState.Stopped;

    public static InputController SINGLETON
    {
        get { return _instance; }
    }

    /// <summary>
    /// Taps made during the last second of game time.
    /// </summary>
    public float TouchesPerSecond
    {
        get
        {
            ForgetOldTaps();
            return _tapTimes.Count;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _holdTapTimer = 0f;
            Tap(Input.mousePosition);
        }
        else if (Input.touchCount > 0 && LevelManager.SINGLETON.HoldBonus)
        {
            // Holding the finger down repeats taps when the hold (auto tap) bonus is owned.
            RepeatTaps(ref _holdTapTimer, HoldTapsPerSecond * LevelManager.SINGLETON.HoldBonusMultiplier, Input.mousePosition);
        }

        // The turbo miner (auto tap) taps by itself, TurboMineMultiplier times a second, while it runs.
        if (LevelManager.SINGLETON.TurboMiner)
        {
            RepeatTaps(ref _turboTapTimer, LevelManager.SINGLETON.TurboMineMultiplier, new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
        }

        UpdateState();
        CheckShake();
    }

    /// <summary>
    /// Taps at that rate: the timer gathers this frame's share and every whole tap in it is made.
    /// </summary>
    private void RepeatTaps(ref float timer, float tapsPerSecond, Vector3 position)
    {
        timer += Time.deltaTime * tapsPerSecond;
        for (; timer >= 1f; timer -= 1f)
        {
            Tap(position);
        }
    }

    private void Tap(Vector3 position)
    {
        if (!HUDManager.SINGLETON.CanTapForMoney())
        {
            return;
        }

        _tapTimes.Enqueue(Time.time);

        // Counters first, so the task and achievement checks see this tap.
        StatsManager.SINGLETON.TapsThisGame += 1;
        StatsManager.SINGLETON.TapsGlobal += 1;
        LevelManager.SINGLETON.OnTouchScreen(position);
        TaskManager.SINGLETON.ScreenTapped();
        InGameAchievementManager.SINGLETON.ScreenTapped();
        InGameAchievementManager.SINGLETON.ScreenTappedSpeed(1, Time.time);
    }

    private void ForgetOldTaps()
    {
        while (_tapTimes.Count > 0 && Time.time - _tapTimes.Peek() > 1f)
        {
            _tapTimes.Dequeue();
        }
    }

    /// <summary>
    /// The avatar's work animation follows the tap speed; the state is sent only when it changes.
    /// </summary>
    private void UpdateState()
    {
        float taps = TouchesPerSecond;
        Constants.GameplayInfo.InputState state = taps >= FastTapsPerSecond ? Constants.GameplayInfo.InputState.Fast :
            (taps > 0 ? Constants.GameplayInfo.InputState.Normal : Constants.GameplayInfo.InputState.Stopped);
        if (state != _state)
        {
            _state = state;
            LevelManager.SINGLETON.ChangeState(state);
        }
    }

    private void CheckShake()
    {
        Vector3 a = Input.acceleration;
        if (a.x * a.x + a.y * a.y + a.z * a.z < ShakeThreshold * ShakeThreshold || Time.time - _lastShakeTime < ShakeCooldown)
        {
            return;
        }
        _lastShakeTime = Time.time;

        // A copy, so a listener may unregister itself while being called.
        foreach (Action listener in new List<Action>(_shakeListeners))
        {
            listener();
        }
    }

    public void RegisterOnShake(Action onShake)
    {
        if (!_shakeListeners.Contains(onShake))
        {
            _shakeListeners.Add(onShake);
        }
    }

    public void UnRegisterOnShake(Action onShake)
    {
        _shakeListeners.Remove(onShake);
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
        _shakeListeners.Clear();
    }
}
