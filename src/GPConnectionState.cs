/// <summary>
/// The zero default is STATE_UNCONFIGURED; values rise from unconfigured to connected.
/// </summary>
public enum GPConnectionState {
	// Indicates that the services client is not configured so any
	// operations performed on it will fail.
	STATE_UNCONFIGURED       = 0,
	// Indicates that the services client is in disconnected mode.
	STATE_DISCONNECTED       = 1,
	// Indicates that the services client is in the process of connecting.
	STATE_CONNECTING         = 2,
	// Indicates that the services client is in connected mode.
	STATE_CONNECTED          = 3
}
