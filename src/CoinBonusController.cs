/*
 * Recomputes the level's coin bonus as the store panel bonus plus the bonuses of fully progressed
 * achievements, then refreshes automatic money increment.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinBonusController : MonoBehaviour {

	public InterfaceV2.StorePanel StorePanel;

	public CoinBonusController () {
		
	}
	
	
	public void CalculateCoinBonus()
	{
		LevelManager.SINGLETON.CoinBonus =StorePanel.GetCoinBonus()+calculateAchievementsBonus();
		InvestmentsManager.SINGLETON.CalculateAutomaticMoneyIncrement();
	}
	
	
	int calculateAchievementsBonus()
	{
		int coins=0;
		
		List<InGameAchievementBase> achievementList = InGameAchievementManager.SINGLETON.AchievementList;
		for(int i=0; i<achievementList.Count;i++ )
		{	
			
			// Counts only achievements with progress above zero that reached their tier count,
			// e.g. 3 of 3; 0 of 0 adds nothing.
			if(achievementList[i].TierProgress>0 && achievementList[i].TierProgress>=achievementList[i].TierCount)
			{
				coins+=achievementList[i].CoinBonus;
			}
		}
		return coins;
	}
}
