/// <summary>
/// An unset field holds zero, which reads as invited, not complete.
/// </summary>
public enum GP_TBM_MatchTurnStatus {
	/**
	 * Invite for the match.
	 */
	MATCH_TURN_STATUS_INVITED = 0,

	/**
	 * My turn.
	 */
	MATCH_TURN_STATUS_MY_TURN = 1,

	/**
	 * Their turn.
	 */
	MATCH_TURN_STATUS_THEIR_TURN = 2,

	/**
	 * Complete.
	 */
	MATCH_TURN_STATUS_COMPLETE = 3
}
