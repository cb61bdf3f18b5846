/// <summary>
/// In-app product kinds: Consumable 0, NonConsumable 1, Subscription 2.
/// </summary>
public enum AN_InAppType
{
	Consumable,
	NonConsumable,
	Subscription
}
