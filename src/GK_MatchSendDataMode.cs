/// <summary>
/// Delivery mode for match data: RELIABLE at 0, UNRELIABLE at 1.
/// </summary>
public enum GK_MatchSendDataMode {
	RELIABLE,
	UNRELIABLE
}
