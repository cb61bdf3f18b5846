/*
 * Fallback store controller in which every member only logs a warning and returns a default: not
 * connected, empty price and symbol strings, and a zero numeric price. Purchases and restores do
 * nothing beyond the warning.
 */
using UnityEngine;

public class OtherPlatformsPurchasesController : PurchasesControllerBase 
{
	public OtherPlatformsPurchasesController() {}
	/// <summary>
	/// Returning false means this controller never reports a connected store.
	/// </summary>
	public override bool IsConnected() { Debug.LogWarning("OtherPlatformsPurchasesController::IsConnected() ---> Implementar acorde a las necesidades pertinentes"); return false; }
	public override void Initialize() { Debug.LogWarning("OtherPlatformsPurchasesController::Initialize() ---> Implementar acorde a las necesidades pertinentes"); }
	public override void PurchaseProduct(string ProductID) { Debug.LogWarning("OtherPlatformsPurchasesController::PurchaseProduct() ---> Implementar acorde a las necesidades pertinentes"); }
	public override string GetProductPrice(string ProductID) { Debug.LogWarning("OtherPlatformsPurchasesController::GetProductPrice() ---> Implementar acorde a las necesidades pertinentes"); return string.Empty; }
	/// <summary>
	/// The zero price and empty symbol match what the iOS controller returns for these two lookups.
	/// </summary>
	public override float GetProductPriceFloat(string ProductID) { Debug.LogWarning("OtherPlatformsPurchasesController::GetProductPriceFloat() ---> Implementar acorde a las necesidades pertinentes"); return 0.0f; }
	public override string GetProductCurrencySymbol(string ProductID) { Debug.LogWarning("OtherPlatformsPurchasesController::GetProductCurrencySymbol() ---> Implementar acorde a las necesidades pertinentes"); return string.Empty; }
	public override void RestorePurchases() { Debug.LogWarning("OtherPlatformsPurchasesController::RestorePurchases() ---> Implementar acorde a las necesidades pertinentes"); }
}
