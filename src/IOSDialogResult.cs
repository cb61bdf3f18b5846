/// <summary>
/// Five dialog outcomes in the same order as AndroidDialogResult, which adds CLOSED.
/// </summary>
public enum IOSDialogResult
{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
}
