/// <summary>
/// Six dialog outcomes; CLOSED, at 5, has no counterpart in IOSDialogResult.
/// </summary>
public enum AndroidDialogResult
{
    YES,
    NO,
    RATED,
    REMIND,
    DECLINED,
    CLOSED
}
