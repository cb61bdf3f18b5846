/*
 * Times when the drone appears. ResetTimer restarts a coroutine that waits a random delay and
 * holds while the game is paused. It then shows the drone once through OpenPanel, which clears
 * _canShowItem and ends the loop until ResetTimer is called again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DronLauncher : MonoBehaviour {

	public Dron DronElement;

	private float _leftTimeToLaunch;
	private bool _canShowItem = true;

	public void ResetTimer() {
		StopCoroutine("LaunchCardsCoroutine");

		_canShowItem = true;
		_leftTimeToLaunch = UnityEngine.Random.Range(GameValues.TimeInfo.MinMaxDronBox.x, GameValues.TimeInfo.MinMaxDronBox.y);
		StartCoroutine("LaunchCardsCoroutine");
	}

	IEnumerator LaunchCardsCoroutine()
	{
		while(_canShowItem)
		{	
			// During a special delivery the delay is skipped until only one box remains. For
			// example, with 5 to deliver, counts 0 to 3 launch at once and count 4 waits.
			if(!LevelManager.SINGLETON.SpecialDelivery || 
				LevelManager.SINGLETON.BoxesDelivered >= LevelManager.SINGLETON.BoxesToDeliver-1)
				yield return new WaitForSeconds(_leftTimeToLaunch);
			while(!CanShowItem())
			{
				if(PowerUpManager.SINGLETON.TapMultiplierDurationLeft > 0)
					yield return new WaitForSeconds(PowerUpManager.SINGLETON.TapMultiplierDurationLeft);
				else
					yield return null;
			}
				
			//Solo me abro si esta inicializado.
			if(DronElement.Initialized && !LevelManager.SINGLETON.DronDisabled)
				OpenPanel();

			yield return null;
		}
	}

	public void OpenPanel() {
		_canShowItem = false;
		DronElement.ShowDron();	
	}

	private bool CanShowItem() {
		return _canShowItem && !LevelManager.GameFlow.IsGamePaused();
	}

	void OnDestroy() {
		DronElement = null;
	}
}
