/*
 * Debug label showing the coin spawner's current gameplay coin count and the highest count seen
 * since this component started.
 */
using UnityEngine;

public class DebugCoinsOnGameplay : MonoBehaviour {
	
	
	private UILabel _label;
	private int _maxCoins;
	
	
	
	void Awake () {
		_label = GetComponent<UILabel>();
	}


	void Update () {

		// The peak starts at zero and only ever rises.
		if(HUDManager.SINGLETON.CoinSpawner.CoinsOnGameplay>_maxCoins)
		{
			_maxCoins=HUDManager.SINGLETON.CoinSpawner.CoinsOnGameplay;
		}

		_label.text = "Coins on gameplay: " + HUDManager.SINGLETON.CoinSpawner.CoinsOnGameplay
			+ "\nMax Coins: "+_maxCoins;
		
	}
	void OnDestroy()
	{
		_label=null;
	}
}
