/*
 * Shows at most two Tapdaq interstitials per component lifetime. A coroutine started in Start
 * waits for the "start" ad, then the "main-menu" ad. Each wait requires its delay to have elapsed,
 * the controller lock to be off, and the calm/saved conditions to hold.
 */
using System.Collections;
using UnityEngine;

public class TapdaqInterstitialLogic : MonoBehaviour
{

	private const string startTag = "start";
	private const string mainMenuTag = "main-menu";

	/// <summary>
	/// Deadline shared by both waits; each wait resets it before it is checked.
	/// </summary>
	private float nextInterstitialTime = 0;

	public float startInterstitialDelay = 3;
	/// <summary>
	/// In seconds, counted from when the first interstitial was requested, not from scene start.
	/// </summary>
	public float mainMenuInterstitialDelay = 420;

	void Start()
	{
		StartCoroutine(InterstitialsCorutine());
	}

	/// <summary>
	/// Both conditions must hold; an unsaved game postpones every interstitial indefinitely.
	/// </summary>
	private bool CanShowInterstitial()
    {
		return InterfaceV2.RateMePanel.CheckCalmConditions() && ProfileServer.SINGLETON.GameProgressInfo.GameSaved;
    }

	IEnumerator InterstitialsCorutine()
	{
		nextInterstitialTime = Time.time + startInterstitialDelay;

		// WaitWhile re-checks every frame. Example: with the 3 s delay and the lock held until
		// t=5, the ad is requested on the first frame after t=5.
		yield return new WaitWhile(() => { return (TapdaqController.LockInterstitial || Time.time < nextInterstitialTime || !CanShowInterstitial()); });
		TapdaqController.ShowInterstitial(startTag);


		// Restarting the clock here means that if the start ad fired at t=10, the main-menu ad
		// cannot fire before t=430.
		nextInterstitialTime = Time.time + mainMenuInterstitialDelay;
		yield return new WaitWhile(() => { return (TapdaqController.LockInterstitial || Time.time < nextInterstitialTime || !CanShowInterstitial()); });
		TapdaqController.ShowInterstitial(mainMenuTag);
	}
}
