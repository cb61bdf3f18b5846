/*
 * Picks and grants the daily reward by index. Start loads the saved index from ProfileServer and
 * resets it to 0 when no reward time was ever stored. GiveReward applies the power-up at the
 * current index, then moves to the next index. Every save writes the index and stamps the current
 * time.
 */
using UnityEngine;
using System;


public class DailyReward : MonoBehaviour
{
	int _numReward=-1;
	
	// Use this for initialization
	void Start ()
	{
		_numReward = ProfileServer .SINGLETON .GameProgressInfo .DailyRewardSettings .NumReward;

		if (ProfileServer .SINGLETON .GameProgressInfo .DailyRewardSettings .LastTimeDailyReward == DateTime .MinValue) 
		{
			Reset ();
		}
	}

	#region PUBLIC METHODS

	public bool ValidTimeDailyReward (long time)
	{
		// True only when more than 24 and at most 48 hours have passed since the given ticks: 30
		// hours passes, 50 hours fails.
		return new TimeSpan (DateTime .Now .Ticks -time ).TotalHours > 24 && !ExeededTimeDailyReward(time);
	}
	
	public bool ExeededTimeDailyReward (long time)
	{
		return new TimeSpan (DateTime .Now .Ticks -time ).TotalHours > 48;
	}

	public void GiveReward()
	{
		InterfaceV2.Reward reward =GameValues .RewardsInfo .Daily [_numReward];
		
		PowerUpManager .SINGLETON .ActivateEffect (GameValues .RewardsInfo .Daily [_numReward].PowerUpType, Vector3 .zero ,
			GameValues .RewardsInfo .Daily [_numReward].ModifierValue ,
			GameValues .RewardsInfo .Daily [_numReward].CancelBonus ,
			GameValues .RewardsInfo .Daily [_numReward].CountForTask ,
			0,
			true,
			false,
			true);

		// At the last entry the index stays put, so that reward repeats, but SaveSettings still
		// runs and records the time.
		if (_numReward<GameValues .RewardsInfo .Daily .Count -1)
			UpdateNumReward (_numReward +1);
		else
			SaveSettings ();
	}
	
	public void UpdateNumReward (int n)
	{
		_numReward =n;
		SaveSettings ();
	}
	
	public void Reset()
	{
		UpdateNumReward(0);
	}
	
	public int  GetNumReward()
	{
		// Reads the stored index when Start has not run yet and the field still holds its initial
		// -1.
		if (_numReward <0)
			_numReward =ProfileServer .SINGLETON .GameProgressInfo .DailyRewardSettings .NumReward ;

		return _numReward ;
	}

	#endregion

	public void SaveSettings ()
	{
		ProfileServer .SINGLETON .GameProgressInfo .DailyRewardSettings .NumReward =_numReward ;
		ProfileServer .SINGLETON .GameProgressInfo .DailyRewardSettings .LastTimeDailyReward =DateTime .Now ;
	}
}
