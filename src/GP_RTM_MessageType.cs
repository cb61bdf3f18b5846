/// <summary>
/// Message delivery kind: Reliable 0 or Unreliable 1.
/// </summary>
public enum GP_RTM_MessageType  {
	Reliable,
	Unreliable
}
