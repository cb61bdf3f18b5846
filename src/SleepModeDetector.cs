using UnityEngine;

/// <summary>
/// Turns on sleep mode after TimeToSleepMode seconds without a UI click.
/// </summary>
public class SleepModeDetector : MonoBehaviour
{
	//Public variables
	public float TimeToSleepMode;
	
	//Countdown variables
	private float _leftTimeToSleepMode;
	private bool _sleepModeActive;
	
	private void Start()
{
		//Initialize countdown variables
		ResetCountdown();
	}
	
	/// <summary>
	/// The time keeps counting down while paused; sleep starts on the first unpaused tick after
	/// that.
	/// </summary>
	private void FixedUpdate()
	{
		//Don't check if sleepmode is active
		if (_sleepModeActive) return;
		
		//Check countdown
		_leftTimeToSleepMode -= Time.fixedDeltaTime;
		
		//Proceed if countdown proceeds
		if(_leftTimeToSleepMode <= 0 && !LevelManager.GameFlow.IsGamePaused())
		{
			//Reset sleepmode status
			_sleepModeActive = true;
			
			//Activate sleepmode
			LevelManager.SINGLETON.ActivateSleepMode();
		}
	}
	
	public void ResetCountdown()
	{
		//Stop sleepmode
		if (_sleepModeActive)
		{
			LevelManager.SINGLETON.DeactivateSleepMode();
		}
		
		//Reset
		_sleepModeActive = false;
		_leftTimeToSleepMode = TimeToSleepMode;
	}
	
	private void OnScreenTouch(GameObject go)
	{
		// Any click ends sleep mode and restarts the count.
		ResetCountdown();
	}

	#region Scene event
	
	void OnEnable()
	{
		UICamera.onClick += OnScreenTouch;
	}
	
	void OnDisable()
	{
		// Unsubscribing again in OnDestroy has no effect if it was already done here.
		UICamera.onClick -= OnScreenTouch;
	}
	
	#endregion

    #region Unity events

    private void OnDestroy()
    {
        UICamera.onClick -= OnScreenTouch;
    }

    #endregion
}
