/// <summary>
/// An unset field holds zero, which reads as MATCH_STATUS_AUTO_MATCHING, not canceled.
/// </summary>
public enum GP_TBM_MatchStatus {
	/**
	 * Program auto-match status for the match.
	 */
	MATCH_STATUS_AUTO_MATCHING = 0,

	/**
	 * Active for the match.
	 */
	MATCH_STATUS_ACTIVE = 1,

	/**
	 * Complete for the match.
	 */
	MATCH_STATUS_COMPLETE = 2,

	/**
	 * Status for an expired match.
	 */
	MATCH_STATUS_EXPIRED = 3,

	/**
	 * Status for a canceled match.
	 */
	MATCH_STATUS_CANCELED = 4
}
