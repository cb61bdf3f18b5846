using UnityEngine;
using System.Collections.Generic;

public class PremiumBuyableItem : MonoBehaviour
{
	//Public variables
	public List<EventDelegate> Effect = new List<EventDelegate>();
	public int Price;
	public bool TrackGoogleAnalytics;
	public string GoogleAnalyticsLabelToTrack;

	//References
	private WindowTweener NotEnoughPremiumPanel;
	private UILabelLocalizedWithValues _notEnoughPremiumLocalizer;

	/// <summary>
	/// Finds the panel by a fixed hierarchy path; renaming any node breaks it.
	/// </summary>
	protected virtual void Awake()
	{
		//Assign references
		NotEnoughPremiumPanel = GameObject.Find("UI Root").transform.Find("GameplayHUD").Find("Panels").Find("12NotEnoughPremiumPanel").GetComponent<WindowTweener>();
		_notEnoughPremiumLocalizer = NotEnoughPremiumPanel.transform.Find("DescriptionLabel").GetComponent<UILabelLocalizedWithValues>();
	}

	#region Item buying actions

	/// <summary>
	/// BuyWithPremiumCoin is expected to spend the coins only on success.
	/// </summary>
	public void BuyItem()
	{
		//Check if the player has enough premium
		if (LevelManager.SINGLETON.BuyWithPremiumCoin(Price))
		{
			//Execute buy event
			BuyAction();
		}
		else
		{
			//Execute not enough premium panel
			NotBuyAction();
		}
	}

	protected virtual void BuyAction()
	{
		//Execute Delegate
		EventDelegate.Execute(Effect);

		// The balance is read after spending, so it reports what is left.
		if (TrackGoogleAnalytics)
		{
			//Track In-app bucks spent
			GoogleAnalyticsServer.SINGLETON.SendInAppBucksEvent(GoogleAnalyticsLabelToTrack, Price, LevelManager.SINGLETON.CurrentPremiumCoins);
		}
	}

	private void NotBuyAction()
	{
		//Get amount of not enough premium
		int premiumToBuyRemaining = Price - LevelManager.SINGLETON.CurrentPremiumCoins;

		//Assign not enough premium description
		_notEnoughPremiumLocalizer.CopyToLabel(premiumToBuyRemaining.ToString());

		//Register action to buy immediately after purchase is made
		NotEnoughPremiumPanel.GetComponent<NotEnoughPremiumPanel>().RegisterActionToCallAfterPurchase(BuyItem);

		//Open not enough premium panel
		NotEnoughPremiumPanel.OpenPanel();
	}

	#endregion
	#region Unity events

	protected virtual void OnDestroy()
	{
		Effect.Clear();
		Effect = null;
		NotEnoughPremiumPanel = null;
		_notEnoughPremiumLocalizer = null;
	}

	#endregion
}
