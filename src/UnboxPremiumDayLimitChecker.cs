/*
 * Calls ResetUnboxPremium at the first check after local midnight. The coroutine polls every
 * SecondsToCheck seconds, so the reset can lag midnight by up to that interval.
 */
using UnityEngine;
using System.Collections;
using System;

public class UnboxPremiumDayLimitChecker : MonoBehaviour
{
	public float SecondsToCheck; //60 = 1 minute
	private DateTime _dayLimiter;

	private void Awake()
	{
		SetDayLimiter();
	}

	private void Start()
	{
		StartCoroutine(CheckDateCoroutine());
	}

	private IEnumerator CheckDateCoroutine()
	{
		while (true)
		{
			if (DateTime.Now >= _dayLimiter)
			{
				ResetDay();
			}

			yield return new WaitForSeconds(SecondsToCheck);
		}
	}

	public void ResetDay()
	{
		LevelManager.SINGLETON.ResetUnboxPremium();
		SetDayLimiter();
	}

	private void SetDayLimiter()
	{
		// The next local midnight.
		_dayLimiter = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
		_dayLimiter += new TimeSpan(1, 0, 0, 0);
	}
}
