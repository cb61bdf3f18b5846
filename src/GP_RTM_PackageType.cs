/// <summary>
/// Same two delivery kinds and values as GP_RTM_MessageType, written in upper case.
/// </summary>
public enum GP_RTM_PackageType {
	RELIABLE, 
	UNRELIABLE
}
