using UnityEngine;
using Constants;
using InterfaceV2;

public class PremiumBuyableItemRoom : PremiumBuyableItem
{
	//Public variables
	public Constants.RoomInfo.BuyableElementIndices ID;
	public int CoinBonus;
	public InterfaceV2.StorePanel StorePanel;

	protected override void Awake()
	{
		//Asign base references
		base.Awake();
	}
	
	#region Item buying actions

	protected override void BuyAction()
	{
		//Execute base action
		base.BuyAction();

		//Checkout variable 
		LevelManager.SINGLETON.RoomController.ItemsBought[(int)ID] = true;
		// Also marks that premium paid for it, which the upgrade variant does not.
		LevelManager.SINGLETON.RoomController.ItemsBoughtWithPremium[(int)ID] = true;

		//Update store panel
		StorePanel.UpdateValues();

		//Recalculate coin bonus
		LevelManager.SINGLETON.CalculateCoinBonus();
	}

	#endregion
	#region Unity events

	protected override void OnDestroy()
	{
		//Call base method
		base.OnDestroy();
	}

	#endregion
}
