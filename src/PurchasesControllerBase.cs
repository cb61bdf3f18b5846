/*
 * Abstract MonoBehaviour contract for the platform store controllers: connection check, setup,
 * purchase, price lookups and restore, keyed by product ID.
 */
using UnityEngine;

public abstract class PurchasesControllerBase : MonoBehaviour 
{
	public abstract bool IsConnected();
	public abstract void Initialize();
	public abstract void PurchaseProduct(string ProductID);
	public abstract string GetProductPrice(string ProductID);
	public abstract float GetProductPriceFloat(string ProductID);
	public abstract string GetProductCurrencySymbol(string ProductID);
	public abstract void RestorePurchases();
}
