/*
 * Public methods each switch LevelManager.SINGLETON to one input state: Stopped, Normal or Fast.
 */
using UnityEngine;
using Constants;

public class DebugAnimations : MonoBehaviour
{

    public void SetIdle() 
    {
        LevelManager.SINGLETON.ChangeState(GameplayInfo.InputState.Stopped);
    }

    /// <summary>
    /// Sends the same Stopped state as SetIdle.
    /// </summary>
    public void SetIdleTurned()
    {
        LevelManager.SINGLETON.ChangeState(GameplayInfo.InputState.Stopped);
    }

    public void SetNormal()
    {
        LevelManager.SINGLETON.ChangeState(GameplayInfo.InputState.Normal);
    }

    public void SetFast()
    {
        LevelManager.SINGLETON.ChangeState(GameplayInfo.InputState.Fast);
    }


}
