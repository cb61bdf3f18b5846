/*
 * Ties local notifications to app focus. When Unity reports a pause, LocalNotificationsServer
 * schedules them, and when the app resumes every scheduled one is cancelled. Start does no work.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LocalNotificationsChecker : MonoBehaviour {
	public float SecondsToCheck;

	void Start () {
	}

	IEnumerator CheckDateCoroutine()
	{
		while(true)
		{
			yield return new WaitForSeconds(SecondsToCheck);

			ThrowNotifications();
		}
	}

	void ThrowNotifications() {
		LocalNotificationsServer.SINGLETON.SetLocalNotifications();
	}

	void OnApplicationPause(bool paused) {
		if (paused)
		{
			//Activar los local notifications
			LocalNotificationsServer.SINGLETON.SetLocalNotifications();
		}
		else 
		{
			//Desactivar los local notifications.
			LocalNotificationsServer.SINGLETON.CancelAllScheduledLocalNotifications();
		}
	}
}
