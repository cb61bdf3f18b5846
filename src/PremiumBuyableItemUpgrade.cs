using UnityEngine;
using Constants;
using InterfaceV2;

public class PremiumBuyableItemUpgrade : PremiumBuyableItem
{
	//Public variables
	public Constants.RoomInfo.BuyableElementIndices ID;
	public int CoinBonus;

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

		//Recalculate coin bonus
		LevelManager.SINGLETON.CalculateCoinBonus();
	}

	#endregion
}
