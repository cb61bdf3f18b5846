/// <summary>
/// Game request kinds start at 1: gift is 1 and wish is 2.
/// </summary>
public enum GPGameRequestType {
	TYPE_GIFT     = 1,
	TYPE_WISH     = 2
}
