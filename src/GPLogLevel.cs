/// <summary>
/// Log levels in rising severity, from VERBOSE at 0 to ERROR at 3.
/// </summary>
public enum GPLogLevel {
	VERBOSE,
	INFO,
	WARNING,
	ERROR
}
