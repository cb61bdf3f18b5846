/*
 * Submits leaderboards through OnlineStoreServicesServer once at Start and again every
 * SecondsToCheck seconds while the component lives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeaderboardChecker : MonoBehaviour {
	public float SecondsToCheck;

	// Use this for initialization
	void Start () {
		StartCoroutine(CheckLeaderboardsCoroutine());
	}

	IEnumerator CheckLeaderboardsCoroutine()
	{
		while(true)
		{
			OnlineStoreServicesServer.SINGLETON.SubmitLeaderboards();
			yield return new WaitForSeconds(SecondsToCheck);
		}
	}
}
