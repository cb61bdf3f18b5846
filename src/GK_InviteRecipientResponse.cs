/// <summary>
/// Six invite responses, from Accepted at 0 to NoAnswer at 5.
/// </summary>
public enum GK_InviteRecipientResponse {
	Accepted,
	Declined,
	Failed,
	Incompatible,
	UnableToConnect,
	NoAnswer
}
