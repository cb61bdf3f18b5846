/// <summary>
/// Editor notification kinds: message 0, achievement 1, leaderboards 2, error 3.
/// </summary>
public enum SA_EditorNotificationType
{
	Message =  0,
	Achievement = 1,
	Leaderboards = 2,
	Error = 3
}
