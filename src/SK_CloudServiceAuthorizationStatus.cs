/// <summary>
/// Only NotDetermine has an explicit value (0), so the others run 1 to 3.
/// </summary>
public enum SK_CloudServiceAuthorizationStatus {
	NotDetermine = 0,
	Denied,
	Restricted,
	Authorized,
}
