/// <summary>
/// Turn-based match status: Unknown 0, Open 1, Ended 2, Matching 3.
/// </summary>
public enum GK_TurnBasedMatchStatus {
	Unknown,
	Open,
	Ended,
	Matching
}
