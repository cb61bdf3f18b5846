/*
 * Holds the purchase state of the real-money products and turns it into game effects.
 * UnlockInAppProductReward and LockInAppProductReward map a product ID to a reward or to its
 * removal. Currency and spins are granted directly, and room items are flagged in the shared
 * RoomController arrays. The autotap, starter pack and coin products change a state field and then
 * rerun checkAutoTapValue or checkCoinsMultiplier, which recompute LevelManager's multipliers from
 * all the related states, so once those states are known the result does not depend on call order.
 * Each successful unlock also marks the player as a buyer in PlayerPrefs.
 */
using UnityEngine;

//! This is the entity class to control the in app purchases rewards
public class InAppProductsRewards
{

	/// <summary>
	/// UNKNOWN is the first member, so every state field starts as UNKNOWN until an unlock or lock
	/// call sets it to BOUGHT or NOT_BOUGHT; the check methods wait for that.
	/// </summary>
	public enum InAppState 
	{
		UNKNOWN,
		BOUGHT,
		NOT_BOUGHT
	};
	
	//! The autotap power
	private InAppProductsRewards.InAppState autotap1State;
    private InAppProductsRewards.InAppState autotap2State;
    private InAppProductsRewards.InAppState autotap3State;
	/// <summary>
	/// In checkAutoTapValue the starter pack stands in for autotap1.
	/// </summary>
	private InAppProductsRewards.InAppState starterpackState;
	private InAppProductsRewards.InAppState doublecoinsState;
	private InAppProductsRewards.InAppState triplecoinsState;
	
    /// <summary>
    /// Starts false in each instance and is never read from PlayerPrefs here, so the first
    /// successful unlock of an instance always writes the saved flag.
    /// </summary>
    private bool playerIsBuyer;
	
	public InAppState Autotap1State { get{ return autotap1State;} }
    public InAppState Autotap2State { get { return autotap2State; } }
    public InAppState Autotap3State { get { return autotap3State; } }
	public InAppState StarterpackState { get{ return starterpackState;} }
	public InAppState DoublecoinsState { get{ return doublecoinsState;} }
	public InAppState TriplecoinsState { get{ return triplecoinsState;} }
	
	
	/// <summary>
	/// Recomputes the hold bonus from the three autotap states and the starter pack, and does
	/// nothing until all four are known. Autotap1 or the starter pack, together with autotap2 and
	/// autotap3, gives 3. With autotap2 alone it gives 2, and on its own it gives 1. Example:
	/// autotap2 and autotap3 BOUGHT, with autotap1 and the starter pack NOT_BOUGHT, matches no tier
	/// and falls to the last branch, which turns the bonus off.
	/// </summary>
	void checkAutoTapValue()
	{
		if( autotap1State == InAppState.UNKNOWN ||
            autotap2State == InAppState.UNKNOWN ||
            autotap3State == InAppState.UNKNOWN ||
            starterpackState == InAppState.UNKNOWN )
			return;

        if((autotap1State == InAppState.BOUGHT && autotap2State == InAppState.BOUGHT && autotap3State == InAppState.BOUGHT) || 
            (starterpackState == InAppState.BOUGHT && autotap2State == InAppState.BOUGHT && autotap3State == InAppState.BOUGHT))
		{
			LevelManager.SINGLETON.HoldBonus = true;
			LevelManager.SINGLETON.HoldBonusMultiplier = 3;
        }
		else if((autotap1State == InAppState.BOUGHT && autotap2State == InAppState.BOUGHT) ||
            (starterpackState == InAppState.BOUGHT && autotap2State == InAppState.BOUGHT))
        {
			LevelManager.SINGLETON.HoldBonus = true;
			LevelManager.SINGLETON.HoldBonusMultiplier = 2;
		}
		else if(autotap1State == InAppState.BOUGHT || starterpackState == InAppState.BOUGHT)
		{
			LevelManager.SINGLETON.HoldBonus = true;
			LevelManager.SINGLETON.HoldBonusMultiplier = 1;
            ProfileServer.SINGLETON.GameProgressInfo.HoldBonusMultiplier = 1;
        }
		else
		{
			// Reached when neither autotap1 nor the starter pack is bought, whatever autotap2 and
			// autotap3 hold; the multiplier goes back to 1 while the bonus is disabled.
			LevelManager.SINGLETON.HoldBonus = false;
			LevelManager.SINGLETON.HoldBonusMultiplier = 1;
            ProfileServer.SINGLETON.GameProgressInfo.HoldBonusMultiplier = 1;
        }
	}
	
	/// <summary>
	/// Recomputes the money multiplier once both coin products are known and writes the same value
	/// to LevelManager and to the saved progress. The value 3 needs both products bought,
	/// doublecoins alone gives 2, and any other known combination gives 1.
	/// </summary>
	void checkCoinsMultiplier()
	{
		if(doublecoinsState == InAppState.UNKNOWN || 
		   triplecoinsState == InAppState.UNKNOWN)
		   return;
	
		if(doublecoinsState == InAppState.BOUGHT && triplecoinsState == InAppState.BOUGHT)
		{
			LevelManager.SINGLETON.MoneyDoubleMultiplier = 3;
			ProfileServer.SINGLETON.GameProgressInfo.MoneyDoubleMultiplier = 3;
		}
		else if(doublecoinsState == InAppState.BOUGHT)
		{
			LevelManager.SINGLETON.MoneyDoubleMultiplier = 2;
			ProfileServer.SINGLETON.GameProgressInfo.MoneyDoubleMultiplier = 2;
		}
		else
		{
			LevelManager.SINGLETON.MoneyDoubleMultiplier = 1;
			ProfileServer.SINGLETON.GameProgressInfo.MoneyDoubleMultiplier = 1;
		}
	}

	/// <summary>
	/// Applies the reward for one product ID and returns true, or logs an error and returns false
	/// for an unknown ID. The cha-ching sound plays before the switch, so it also plays for unknown
	/// IDs.
	/// </summary>
	public bool UnlockInAppProductReward( string ProductID )
	{
		RoomController room = LevelManager.SINGLETON.RoomController;
		FXPlayer.SINGLETON.PlaySound((int)FXSoundsIndex.CHA_CHING, false);
		switch( ProductID )
		{
			case "com.alletro.burgerbillionaire.buckspack1":
				// The analytics total is computed before AddPremiumCoin runs, as the current
				// balance plus the pack size. With 40 coins and a pack of 100 it sends 140, the
				// balance the grant should produce.
				GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("InApp", Constants.InAppPurchasesInfo.BUCKSPACK1_PREMIUM_QUANTITY , LevelManager.SINGLETON.CurrentPremiumCoins + Constants.InAppPurchasesInfo.BUCKSPACK1_PREMIUM_QUANTITY);
				LevelManager.SINGLETON.AddPremiumCoin(Constants.InAppPurchasesInfo.BUCKSPACK1_PREMIUM_QUANTITY, false, false);
				break;
			case "com.alletro.burgerbillionaire.buckspack2":
				GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("InApp", Constants.InAppPurchasesInfo.BUCKSPACK2_PREMIUM_QUANTITY , LevelManager.SINGLETON.CurrentPremiumCoins + Constants.InAppPurchasesInfo.BUCKSPACK2_PREMIUM_QUANTITY);
				LevelManager.SINGLETON.AddPremiumCoin(Constants.InAppPurchasesInfo.BUCKSPACK2_PREMIUM_QUANTITY, false, false);
				break;
			case "com.alletro.burgerbillionaire.buckspack3":
				GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("InApp", Constants.InAppPurchasesInfo.BUCKSPACK3_PREMIUM_QUANTITY , LevelManager.SINGLETON.CurrentPremiumCoins + Constants.InAppPurchasesInfo.BUCKSPACK3_PREMIUM_QUANTITY);
				LevelManager.SINGLETON.AddPremiumCoin(Constants.InAppPurchasesInfo.BUCKSPACK3_PREMIUM_QUANTITY, false, false);
				break;
			case "com.alletro.burgerbillionaire.buckspack4":
				GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("InApp", Constants.InAppPurchasesInfo.BUCKSPACK4_PREMIUM_QUANTITY , LevelManager.SINGLETON.CurrentPremiumCoins + Constants.InAppPurchasesInfo.BUCKSPACK4_PREMIUM_QUANTITY);
				LevelManager.SINGLETON.AddPremiumCoin(Constants.InAppPurchasesInfo.BUCKSPACK4_PREMIUM_QUANTITY, false, false);
				break;
			case "com.alletro.burgerbillionaire.buckspack5":
				GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("InApp", Constants.InAppPurchasesInfo.BUCKSPACK5_PREMIUM_QUANTITY , LevelManager.SINGLETON.CurrentPremiumCoins + Constants.InAppPurchasesInfo.BUCKSPACK5_PREMIUM_QUANTITY);
				LevelManager.SINGLETON.AddPremiumCoin(Constants.InAppPurchasesInfo.BUCKSPACK5_PREMIUM_QUANTITY, false, false);
				break;
			case "com.alletro.burgerbillionaire.buckspack6":
				GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("InApp", Constants.InAppPurchasesInfo.BUCKSPACK6_PREMIUM_QUANTITY , LevelManager.SINGLETON.CurrentPremiumCoins + Constants.InAppPurchasesInfo.BUCKSPACK6_PREMIUM_QUANTITY);
				LevelManager.SINGLETON.AddPremiumCoin(Constants.InAppPurchasesInfo.BUCKSPACK6_PREMIUM_QUANTITY, false, false);
				break;
			// Spin products grant nothing in this switch, yet they still count as a purchase and
			// reach purchaseDone.
			case "com.alletro.burgerbillionaire.premiumspin": //NO NECESITAMOS GDA PORQUE LE MOSTRARE EL EVENTO INAPP ESPECIFICO EN LA RULETA
			break;
            case "com.alletro.burgerbillionaire.premiumspinx10": //NO NECESITAMOS GDA PORQUE LE MOSTRARE EL EVENTO INAPP ESPECIFICO EN LA RULETA
                break;
            // Each autotap case records its state and recomputes the tier first, so the super
            // charge panel refresh runs after LevelManager has the new values.
            case "com.alletro.burgerbillionaire.autotap":
				autotap1State = InAppState.BOUGHT;
				checkAutoTapValue();
				HUDManager.SINGLETON.UpdateSuperChargePanel();
			break;
            case "com.alletro.burgerbillionaire.autotap2":
                autotap2State = InAppState.BOUGHT;
                checkAutoTapValue();
                HUDManager.SINGLETON.UpdateSuperChargePanel();
                break;
            case "com.alletro.burgerbillionaire.autotap3":
                autotap3State = InAppState.BOUGHT;
                checkAutoTapValue();
                HUDManager.SINGLETON.UpdateSuperChargePanel();
                break;
            // Coin products follow the same pattern, through checkCoinsMultiplier.
            case "com.alletro.burgerbillionaire.doublecoins":
                doublecoinsState = InAppState.BOUGHT;
                checkCoinsMultiplier();
				HUDManager.SINGLETON.UpdateSuperChargePanel();
			break;
			case "com.alletro.burgerbillionaire.triplecoins":
			triplecoinsState = InAppState.BOUGHT;
			checkCoinsMultiplier();
				HUDManager.SINGLETON.UpdateSuperChargePanel();
			break;
			// Doublebucks has no state field. Unlocking sets the premium multiplier on
			// LevelManager only, while locking resets both LevelManager and the saved progress to
			// 1.
			case "com.alletro.burgerbillionaire.doublebucks":
			LevelManager.SINGLETON.PremiumDoubleMultiplier = 2;
			HUDManager.SINGLETON.UpdateSuperChargePanel();
			break;
			// Room-item cases set ItemsBought for the product's slot and clear
			// ItemsBoughtWithPremium for it. That cleared flag is what lets LockInAppProductReward
			// remove the item later, because the lock cases skip slots still flagged as bought
			// with premium. Lucky items also rerun CalculateCoinBonus; pets and floors do not.
			// Slots: lucky1 to lucky4 use 2 to 5, pet1 and pet2 use 0 and 1, pet3 and pet4 use 6
			// and 7, pet5 uses 13, and room1 to room5 use 8 to 12.
			case "com.alletro.burgerbillionaire.lucky1":
				room.ItemsBoughtWithPremium[2] = false;
				LevelManager.SINGLETON.RoomController.ItemsBought[2] = true;

                InGameAchievementManager.SINGLETON.RoomItemBought(Constants.RoomInfo.RoomElementIndices.Gnome, 0);
				
				HUDManager.SINGLETON.UpdateStorePanel();
				LevelManager.SINGLETON.CalculateCoinBonus();
			break;
			case "com.alletro.burgerbillionaire.lucky2":
				room.ItemsBoughtWithPremium[3] = false;
				LevelManager.SINGLETON.RoomController.ItemsBought[3] = true;
				
				InGameAchievementManager.SINGLETON.RoomItemBought(Constants.RoomInfo.RoomElementIndices.Goose, 0);
				
				HUDManager.SINGLETON.UpdateStorePanel();
				LevelManager.SINGLETON.CalculateCoinBonus();
			break;
			case "com.alletro.burgerbillionaire.lucky3":
				room.ItemsBoughtWithPremium[4] = false;
				LevelManager.SINGLETON.RoomController.ItemsBought[4] = true;
				
				InGameAchievementManager.SINGLETON.RoomItemBought(Constants.RoomInfo.RoomElementIndices.RabbitPaw, 0);
				
				HUDManager.SINGLETON.UpdateStorePanel();
				LevelManager.SINGLETON.CalculateCoinBonus();
			break;
			case "com.alletro.burgerbillionaire.lucky4":
				room.ItemsBoughtWithPremium[5] = false;
				LevelManager.SINGLETON.RoomController.ItemsBought[5] = true;
				
				InGameAchievementManager.SINGLETON.RoomItemBought(Constants.RoomInfo.RoomElementIndices.FourLeafClover, 0);
				
				HUDManager.SINGLETON.UpdateStorePanel();
				LevelManager.SINGLETON.CalculateCoinBonus();
			break;
			// Pets share the Pet achievement and differ by the second argument, 0 to 3 for pet1 to
			// pet4; pet5 records Parrot instead.
			case "com.alletro.burgerbillionaire.pet1":
				room.ItemsBoughtWithPremium[0] = false;
				LevelManager.SINGLETON.RoomController.ItemsBought[0] = true;
				
				InGameAchievementManager.SINGLETON.RoomItemBought(Constants.RoomInfo.RoomElementIndices.Pet, 0);
				
				HUDManager.SINGLETON.UpdateStorePanel();
			break;
			case "com.alletro.burgerbillionaire.pet2":
				room.ItemsBoughtWithPremium[1] = false;
				LevelManager.SINGLETON.RoomController.ItemsBought[1] = true;
				InGameAchievementManager.SINGLETON.RoomItemBought(Constants.RoomInfo.RoomElementIndices.Pet, 1);
				HUDManager.SINGLETON.UpdateStorePanel();
			break;
			case "com.alletro.burgerbillionaire.pet3":
				room.ItemsBoughtWithPremium[6] = false;
				LevelManager.SINGLETON.RoomController.ItemsBought[6] = true;
				
				InGameAchievementManager.SINGLETON.RoomItemBought(Constants.RoomInfo.RoomElementIndices.Pet, 2);
				
				HUDManager.SINGLETON.UpdateStorePanel();
			break;
			case "com.alletro.burgerbillionaire.pet4":
				room.ItemsBoughtWithPremium[7] = false;
				LevelManager.SINGLETON.RoomController.ItemsBought[7] = true;
				
				InGameAchievementManager.SINGLETON.RoomItemBought(Constants.RoomInfo.RoomElementIndices.Pet, 3);
				
				HUDManager.SINGLETON.UpdateStorePanel();
			break;
			case "com.alletro.burgerbillionaire.pet5":
				room.ItemsBoughtWithPremium[13] = false;
				LevelManager.SINGLETON.RoomController.ItemsBought[13] = true;

                InGameAchievementManager.SINGLETON.RoomItemBought(Constants.RoomInfo.RoomElementIndices.Parrot, 0);
				
				HUDManager.SINGLETON.UpdateStorePanel();
			break;
			// Floor products only change the bought arrays and the store panel; they record no
			// achievement.
			case "com.alletro.burgerbillionaire.room1":
				room.ItemsBoughtWithPremium[8] = false;
				LevelManager.SINGLETON.RoomController.ItemsBought[8] = true;
				HUDManager.SINGLETON.UpdateStorePanel();
			break;
			case "com.alletro.burgerbillionaire.room2":
				room.ItemsBoughtWithPremium[9] = false;
				LevelManager.SINGLETON.RoomController.ItemsBought[9] = true;
				HUDManager.SINGLETON.UpdateStorePanel();
			break;
			case "com.alletro.burgerbillionaire.room3":
				room.ItemsBoughtWithPremium[10] = false;
				LevelManager.SINGLETON.RoomController.ItemsBought[10] = true;
				HUDManager.SINGLETON.UpdateStorePanel();
			break;
			case "com.alletro.burgerbillionaire.room4":
				room.ItemsBoughtWithPremium[11] = false;
				LevelManager.SINGLETON.RoomController.ItemsBought[11] = true;
				HUDManager.SINGLETON.UpdateStorePanel();
			break;
			case "com.alletro.burgerbillionaire.room5":
				room.ItemsBoughtWithPremium[12] = false;
				LevelManager.SINGLETON.RoomController.ItemsBought[12] = true;
				HUDManager.SINGLETON.UpdateStorePanel();
			break;
			// The state is set on every call, but the 150 bucks and 10 spins are granted only
			// while the store button reports the offer as unbought. Marking it purchased
			// afterwards keeps a repeated unlock from granting them twice.
			case "com.alletro.burgerbillionaire.starterpack":
				starterpackState = InAppState.BOUGHT;

                if(!HUDManager.SINGLETON.StarterPackButton.IsOfferPurchased())
                {
                    GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("StarterPack", 150, LevelManager.SINGLETON.CurrentPremiumCoins + 150);
                    LevelManager.SINGLETON.AddPremiumCoin(150, false, false);

                    HUDManager.SINGLETON.SlotsTabFull.AddSpins(10, true);

                    HUDManager.SINGLETON.StarterPackButton.Purchased();
                }
				
				// Runs whether or not the bucks were granted, since the starter pack counts toward
				// the hold bonus tier.
				checkAutoTapValue();
			break;
            // Uses the same one-time guard as the starter pack, keyed on the casino offer button.
            case "com.alletro.burgerbillionaire.premiumspinx10offer":
                if (!HUDManager.SINGLETON.CasinoOfferButton.IsOfferPurchased())
                {
                    HUDManager.SINGLETON.SlotsTabFull.AddSpins(10, true);
                    HUDManager.SINGLETON.CasinoOfferButton.Purchased();
                }
            break;
            case "com.alletro.burgerbillionaire.lucky12":
				room.ItemsBoughtWithPremium[2] = false;
				LevelManager.SINGLETON.RoomController.ItemsBought[14] = true; // Lucky2
				
				InGameAchievementManager.SINGLETON.RoomItemBought(Constants.RoomInfo.RoomElementIndices.Gnome, 1);
				
				HUDManager.SINGLETON.UpdateStorePanel();
				LevelManager.SINGLETON.CalculateCoinBonus();
			break;
            // Both piggy bank IDs only send analytics with the bucks currently in the piggy bank;
            // no coins are added here.
            case "com.alletro.burgerbillionaire.piggybank":
            case "com.alletro.burgerbillionaire.piggybankoffer":
                GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("InApp_PiggyBank", HUDManager.SINGLETON.GetCurrentBucksPiggyBank(), LevelManager.SINGLETON.CurrentPremiumCoins + HUDManager.SINGLETON.GetCurrentBucksPiggyBank());
                break;
            default:
				Debug.LogError("[InAppProductsRewards::GiveInAppProductReward] No se puede DAR la recompensa porque el ID del producto no existe (" + ProductID + ")");		
				return false;
		}

        purchaseDone();

        return true;
    }

    /// <summary>
    /// Saves the buyer flag once per instance; the field check avoids rewriting and saving
    /// PlayerPrefs on every later purchase.
    /// </summary>
    void purchaseDone()
    {
        if(!playerIsBuyer)
        {
            playerIsBuyer = true;
            PlayerPrefs.SetInt("PlayerIsBuyer", 1);
            PlayerPrefs.Save();
        }
    }
	
	/// <summary>
	/// Reverses the reward for one product ID and returns true if the ID is known. Only lasting
	/// rewards have cases; bucks packs, spins and piggy bank IDs fall to the default branch, which
	/// logs an error and returns false. Room items are removed only when their
	/// ItemsBoughtWithPremium flag is false, so items owned through premium currency stay in place.
	/// </summary>
	public bool LockInAppProductReward( string ProductID )
	{
		Debug.Log("AlleTro - " + ProductID);
		
		if(LevelManager.SINGLETON == null)
		{
			Debug.Log("AlleTro - SINGLETON es NULL!!");
		}
		
		if(LevelManager.SINGLETON.RoomController == null)
		{
			Debug.Log("AlleTro - RoomController es NULL!!");
		}
		
		RoomController room = LevelManager.SINGLETON.RoomController;

		switch( ProductID )
		{
			// Setting NOT_BOUGHT rather than leaving UNKNOWN is what lets checkAutoTapValue reach
			// its tiers. Unlike the unlock path, the HUD is not refreshed here.
			case "com.alletro.burgerbillionaire.autotap":
				autotap1State = InAppState.NOT_BOUGHT;
				checkAutoTapValue();
			break;
            case "com.alletro.burgerbillionaire.autotap2":
                autotap2State = InAppState.NOT_BOUGHT;
                checkAutoTapValue();
                break;
            case "com.alletro.burgerbillionaire.autotap3":
                autotap3State = InAppState.NOT_BOUGHT;
                checkAutoTapValue();
                break;
            case "com.alletro.burgerbillionaire.doublecoins":
				doublecoinsState = InAppState.NOT_BOUGHT;
				checkCoinsMultiplier();
			break;
			case "com.alletro.burgerbillionaire.triplecoins":
			triplecoinsState = InAppState.NOT_BOUGHT;
			checkCoinsMultiplier();
			break;
			case "com.alletro.burgerbillionaire.doublebucks":
			LevelManager.SINGLETON.PremiumDoubleMultiplier = 1;
			ProfileServer.SINGLETON.GameProgressInfo.PremiumDoubleMultiplier = 1;
			break;
			// Lucky items are hidden without animation and their slot cleared, using the same slot
			// numbers as the unlock cases.
			case "com.alletro.burgerbillionaire.lucky1":
				if(!room.ItemsBoughtWithPremium[2])
				{
					room.ElementList[(int)RoomController.RoomElementIndices.Gnome].SetShowWithNoAnim(false);
					room.ItemsBought[2] = false;
				}
			break;
			case "com.alletro.burgerbillionaire.lucky2":
				if(!room.ItemsBoughtWithPremium[3])
				{
					room.ElementList[(int)RoomController.RoomElementIndices.Goose].SetShowWithNoAnim(false);
					room.ItemsBought[3] = false;
				}
			break;
			case "com.alletro.burgerbillionaire.lucky3":
				if(!room.ItemsBoughtWithPremium[4])
				{
					room.ElementList[(int)RoomController.RoomElementIndices.RabbitPaw].SetShowWithNoAnim(false);
					room.ItemsBought[4] = false;
				}
			break;
			case "com.alletro.burgerbillionaire.lucky4":
				if(!room.ItemsBoughtWithPremium[5])
				{
					room.ElementList[(int)RoomController.RoomElementIndices.FourLeafClover].SetShowWithNoAnim(false);
					room.ItemsBought[5] = false;
				}
			break;
			// A pet is hidden only if the pet element is shown at the level that belongs to this
			// product, from 0 for pet1 up to 3 for pet4. A pet shown at another level stays
			// visible, and only this slot's flag is cleared.
			case "com.alletro.burgerbillionaire.pet1":
				if(!room.ItemsBoughtWithPremium[0])
				{
					room.ItemsBought[0] = false;
					if(room.ElementList[(int)RoomController.RoomElementIndices.Pet].Show && room.ElementList[(int)RoomController.RoomElementIndices.Pet].CurrentLevel == 0 )
					{
						room.ElementList[(int)RoomController.RoomElementIndices.Pet].SetShowWithNoAnim(false);
					}
				}
			break;
			case "com.alletro.burgerbillionaire.pet2":
				if(!room.ItemsBoughtWithPremium[1])
				{
					room.ItemsBought[1] = false;
					if(room.ElementList[(int)RoomController.RoomElementIndices.Pet].Show && room.ElementList[(int)RoomController.RoomElementIndices.Pet].CurrentLevel == 1 )
					{
						room.ElementList[(int)RoomController.RoomElementIndices.Pet].SetShowWithNoAnim(false);
					}
				}
			break;
			case "com.alletro.burgerbillionaire.pet3":
				if(!room.ItemsBoughtWithPremium[6])
				{
					room.ItemsBought[6] = false;
					if(room.ElementList[(int)RoomController.RoomElementIndices.Pet].Show && room.ElementList[(int)RoomController.RoomElementIndices.Pet].CurrentLevel == 2 )
					{
						room.ElementList[(int)RoomController.RoomElementIndices.Pet].SetShowWithNoAnim(false);
					}
				}
			break;
			case "com.alletro.burgerbillionaire.pet4":
				if(!room.ItemsBoughtWithPremium[7])
				{
					room.ItemsBought[7] = false;
					if(room.ElementList[(int)RoomController.RoomElementIndices.Pet].Show && room.ElementList[(int)RoomController.RoomElementIndices.Pet].CurrentLevel == 3 )
					{
						room.ElementList[(int)RoomController.RoomElementIndices.Pet].SetShowWithNoAnim(false);
					}
				}
			break;
			case "com.alletro.burgerbillionaire.pet5":
				if(!room.ItemsBoughtWithPremium[13])
				{
					room.ElementList[(int)RoomController.RoomElementIndices.Parrot].SetShowWithNoAnim(false);
					room.ItemsBought[13] = false;
				}
			break;
			// Floor products map to Floor1 levels: room1 to 4, room2 to 5, room3 to 8, room4 to 6
			// and room5 to 7. The floor returns to level 0 only when it currently shows this
			// product's level. For example, locking room3 while Floor1 is at level 5 clears slot
			// 10 but leaves the floor at 5.
			case "com.alletro.burgerbillionaire.room1":
				if(!room.ItemsBoughtWithPremium[8])
				{
					room.ItemsBought[8] = false;
					if(room.ElementList[(int)RoomController.RoomElementIndices.Floor1].CurrentLevel == 4 )
					{
						room.ElementList[(int)RoomController.RoomElementIndices.Floor1].SetLevelWithNoAnim(0);
					}
				}
			break;
			case "com.alletro.burgerbillionaire.room2":
				if(!room.ItemsBoughtWithPremium[9])
				{
					room.ItemsBought[9] = false;
					if(room.ElementList[(int)RoomController.RoomElementIndices.Floor1].CurrentLevel == 5 )
					{
						room.ElementList[(int)RoomController.RoomElementIndices.Floor1].SetLevelWithNoAnim(0);
					}
				}
			break;
			case "com.alletro.burgerbillionaire.room3":
				if(!room.ItemsBoughtWithPremium[10])
				{
					room.ItemsBought[10] = false;
					if(room.ElementList[(int)RoomController.RoomElementIndices.Floor1].CurrentLevel == 8 )
					{
						room.ElementList[(int)RoomController.RoomElementIndices.Floor1].SetLevelWithNoAnim(0);
					}
				}
			break;
			case "com.alletro.burgerbillionaire.room4":
				if(!room.ItemsBoughtWithPremium[11])
				{
					room.ItemsBought[11] = false;
					if(room.ElementList[(int)RoomController.RoomElementIndices.Floor1].CurrentLevel == 6 )
					{
						room.ElementList[(int)RoomController.RoomElementIndices.Floor1].SetLevelWithNoAnim(0);
					}
				}
			break;
			case "com.alletro.burgerbillionaire.room5":
				if(!room.ItemsBoughtWithPremium[12])
				{
					room.ItemsBought[12] = false;
					if(room.ElementList[(int)RoomController.RoomElementIndices.Floor1].CurrentLevel == 7 )
					{
						room.ElementList[(int)RoomController.RoomElementIndices.Floor1].SetLevelWithNoAnim(0);
					}
				}
			break;
			// Only the state changes. The bucks and spins granted on unlock are not taken back,
			// and the offer button stays marked as purchased.
			case "com.alletro.burgerbillionaire.starterpack":
				starterpackState = InAppState.NOT_BOUGHT;
				checkAutoTapValue();
			break;
			case "com.alletro.burgerbillionaire.lucky12":
				if(!room.ItemsBoughtWithPremium[2])
				{
					room.ElementList[(int)RoomController.RoomElementIndices.Gnome].SetShowWithNoAnim(false);
					
					room.ItemsBought[14] = false; // Lucky2
				}
			break;
			
			default:
				Debug.LogError("[InAppProductsRewards::GiveInAppProductReward] No se puede BLOQUEAR la recompensa porque el ID del producto no existe (" + ProductID + ")");		
				return false;
		}
		
		return true;
	}
}
