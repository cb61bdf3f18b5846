/// <summary>
/// Gender values, with Unknown at 0, then Male and Female.
/// </summary>
public enum GoogleGender {
	Unknown,
	Male,
	Female
}
