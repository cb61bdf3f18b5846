/*
 * Buys the buckspack2 product, then runs an action the caller registered beforehand and refreshes
 * the open HUD panels.
 */
using System;
using UnityEngine;

public class NotEnoughPremiumPanel : MonoBehaviour {
	
	/// <summary>
	/// Only one action is kept, and registering again replaces it.
	/// </summary>
	private Action actionToCallAfterPurchase = null;
	
	
	public void RegisterActionToCallAfterPurchase(Action action)
	{
		actionToCallAfterPurchase = action;
	}
	
	public void StartInAppBuy()
	{
		PurchasesServer.SINGLETON.RegisterPurchaseProcessSuccessful(PurchaseSuccess);
		PurchasesServer.SINGLETON.RegisterPurchaseProcessError(PurchaseError);
		
		PurchasesServer.SINGLETON.BuyOnlineProduct("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack2);
	}
	
	private void PurchaseSuccess(string purchaseID)
	{
		// Callbacks for other products are ignored and stay registered.
		if (purchaseID == "com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack2)
		{
			
			PurchasesServer.SINGLETON.UnregisterPurchaseProcessSuccessful(PurchaseSuccess);
			PurchasesServer.SINGLETON.UnregisterPurchaseProcessError(PurchaseError);
			
			
			if(actionToCallAfterPurchase != null)
			{
				actionToCallAfterPurchase();
				HUDManager.SINGLETON.UpdateOpenPanels();
			}
			
			// Cleared after use so that a later purchase does not run the old action again.
			actionToCallAfterPurchase = null;
		}
	}
	
	private void PurchaseError(string purchaseID)
	{
		if (purchaseID == "com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack2)
		{
			PurchasesServer.SINGLETON.UnregisterPurchaseProcessSuccessful(PurchaseSuccess);
			PurchasesServer.SINGLETON.UnregisterPurchaseProcessError(PurchaseError);
			
			// A failed purchase drops the action, so the caller must register it again before
			// retrying.
			actionToCallAfterPurchase = null;
		}
	}
}
