/// <summary>
/// Six participant states, from Unknown at 0 to Done at 5.
/// </summary>
public enum GK_TurnBasedParticipantStatus {
	Unknown,
	Invited,
	Declined,
	Matching,
	Active,
	Done
}
