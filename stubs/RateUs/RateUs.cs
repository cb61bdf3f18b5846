// Stands in for the "rate us" helper that opens the game's page in the store (RateMePanel.OpenRateUs calls OpenShop).
// There is no store app here: the request is reported on standard error.
using System;

public static class RateUs
{
	public static void OpenShop()
	{
		Console.Error.WriteLine("[RateUs] open the store page of " + UnityEngine.Application.identifier);
	}
}
