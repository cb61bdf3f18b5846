/// <summary>
/// Invitation kind: real-time at 0, turn-based at 1.
/// </summary>
public enum GP_InvitationType {
	INVITATION_TYPE_REAL_TIME  = 0,
	INVITATION_TYPE_TURN_BASED = 1
}
